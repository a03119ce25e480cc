// Stand-in for the Intel RealSense SDK: no camera; it keeps what it is asked for and names its types.
using System;
using System.Collections.Generic;

public enum pxcmStatus {
	PXCM_STATUS_NO_ERROR = 0
}

public struct PXCMRectI32 {
	public int x, y, w, h;
}

/// <summary>
/// Keeps the streams and the face module it was asked for; without a camera Init has nothing to fail on.
/// </summary>
public class PXCMSenseManager {
	public Dictionary<PXCMCapture.StreamType, PXCMRectI32> streams = new Dictionary<PXCMCapture.StreamType, PXCMRectI32>();
	public float frameRate;
	PXCMFaceModule face;

	public static PXCMSenseManager CreateInstance() {
		return new PXCMSenseManager();
	}

	public pxcmStatus EnableStream(PXCMCapture.StreamType type, int width, int height, float fps) {
		streams[type] = new PXCMRectI32 { w = width, h = height };
		frameRate = fps;
		return pxcmStatus.PXCM_STATUS_NO_ERROR;
	}

	public pxcmStatus EnableFace() {
		face = new PXCMFaceModule();
		return pxcmStatus.PXCM_STATUS_NO_ERROR;
	}

	// Null until EnableFace.
	public PXCMFaceModule QueryFace() {
		return face;
	}

	public pxcmStatus Init() {
		return pxcmStatus.PXCM_STATUS_NO_ERROR;
	}

	public void Dispose() {
		streams.Clear();
		face = null;
	}
}

public class PXCMFaceModule {
	public PXCMFaceConfiguration activeConfiguration;

	public PXCMFaceConfiguration CreateActiveConfiguration() {
		return new PXCMFaceConfiguration { module = this };
	}

	public void Dispose() {
		activeConfiguration = null;
	}
}

public class PXCMFaceConfiguration {
	public enum SmoothingLevelType {
		SMOOTHING_DISABLED,
		SMOOTHING_MEDIUM,
		SMOOTHING_HIGH
	}

	public class Part {
		public bool isEnabled;
		public int maxTrackedFaces;
		public SmoothingLevelType smoothingLevel;
	}

	public class Expressions {
		public Part properties = new Part();
		public HashSet<PXCMFaceData.ExpressionsData.FaceExpression> enabled = new HashSet<PXCMFaceData.ExpressionsData.FaceExpression>();

		public void Enable() {
			properties.isEnabled = true;
		}

		public void EnableExpression(PXCMFaceData.ExpressionsData.FaceExpression expression) {
			enabled.Add(expression);
		}
	}

	public Part detection = new Part(), landmarks = new Part(), pose = new Part();
	public bool alerts;
	internal PXCMFaceModule module;
	Expressions expressions = new Expressions();

	public Expressions QueryExpressions() {
		return expressions;
	}

	public void EnableAllAlerts() {
		alerts = true;
	}

	// The module works with this configuration from now on.
	public pxcmStatus ApplyChanges() {
		module.activeConfiguration = this;
		return pxcmStatus.PXCM_STATUS_NO_ERROR;
	}

	public void Dispose() {
	}
}

public class PXCMFaceData {
	public class ExpressionsData {
		public enum FaceExpression {
			EXPRESSION_MOUTH_OPEN,
			EXPRESSION_KISS
		}
	}
}

// A type's name is its member's name without the type's prefix, e.g. STREAM_TYPE_DEPTH is DEPTH.
static class PXCMNames {
	internal static string Name(Enum value, string prefix) {
		return value.ToString().Substring(prefix.Length);
	}
}

public class PXCMImage {
	public enum PixelFormat {
		PIXEL_FORMAT_YUY2,
		PIXEL_FORMAT_RGB32,
		PIXEL_FORMAT_DEPTH
	}

	public static string PixelFormatToString(PixelFormat format) {
		return PXCMNames.Name(format, "PIXEL_FORMAT_");
	}
}

public class PXCMAudio {
	// The low byte is the bits of one sample.
	public enum AudioFormat {
		AUDIO_FORMAT_PCM = 0x00010010,
		AUDIO_FORMAT_IEEE_FLOAT = 0x00020020
	}

	public static int AudioFormatToSize(AudioFormat format) {
		return ((int)format & 0xff) / 8;
	}

	public static string AudioFormatToString(AudioFormat format) {
		return PXCMNames.Name(format, "AUDIO_FORMAT_");
	}
}

public class PXCMCapture {
	// One flag bit a stream.
	[Flags]
	public enum StreamType {
		STREAM_TYPE_COLOR = 0x0001,
		STREAM_TYPE_DEPTH = 0x0002,
		STREAM_TYPE_IR = 0x0004
	}

	public static string StreamTypeToString(StreamType type) {
		return PXCMNames.Name(type, "STREAM_TYPE_");
	}

	// The index of the stream's flag bit.
	public static int StreamTypeToIndex(StreamType type) {
		int index = 0;
		while (((int)type >> index) > 1) index++;
		return index;
	}
}

public class PXCM3DScan {
	public enum FileFormat {
		FILE_FORMAT_OBJ,
		FILE_FORMAT_PLY,
		FILE_FORMAT_STL
	}

	public static string FileFormatToString(FileFormat format) {
		return PXCMNames.Name(format, "FILE_FORMAT_");
	}
}
