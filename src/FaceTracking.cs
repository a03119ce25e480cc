/*
 * Sets up a depth-camera session for tracking up to two faces, and each frame turns two horizontal
 * input axes into wave values in [-1, 1] for two player objects. Start creates the sense manager,
 * enables the 1280x720 color stream and the face module, initializes it, then configures
 * detection, landmarks, pose and two expressions. A failure after the manager exists releases it
 * through OnDisable. Update records a baseline rectangle per player on its first call, then
 * derives each player's angle from an axis and passes angle and emotion to the WavingManager
 * components.
 */
using UnityEngine;
using System;

public class FaceTracking : MonoBehaviour {

	//Reference to the plane
	public GameObject		colorPlane; 
	public Texture2D		colorTexture2D;
    private PXCMImage       colorImage;
	FaceRenderer			faceRenderer;

	PXCMSenseManager    	psm;
	pxcmStatus				sts;

    PXCMFaceModule			faceAnalyzer;

	public  GameObject		ManPlayer;
	public GameObject		WomanPlayer;

	private int				MaxPoints = 78;

	/// <summary>
	/// Per-player arrays indexed 0 and 1; -1 in firstAcquisition means that player's baseline in
	/// startRect has not been taken yet.
	/// </summary>
	private int[] firstAcquisition = new int[2]{-1,-1} ;
	private int[] plEmo = new int[2] ;
	private PXCMRectI32[] startRect = new PXCMRectI32[2];
	private float[] deltaAngMax=new float[2]{-1, -1} ;
	private float[] destAngle=new float[2]{-1, -1};
	private WavingManager[] wavingMgr= new WavingManager[2];

	void Start () {

		faceRenderer = gameObject.GetComponent<FaceRenderer>();
		wavingMgr[0] = ManPlayer.GetComponent<WavingManager>();
		wavingMgr[1] = WomanPlayer.GetComponent<WavingManager>();

		psm = PXCMSenseManager.CreateInstance();
		// Update does not depend on psm, so it keeps running after any of these early returns.
		if (psm == null) {
			Debug.Log ("SenseManager Initialization Failed");
			return;
		}

		psm.EnableStream (PXCMCapture.StreamType.STREAM_TYPE_COLOR, 1280, 720, 30f);

		sts = psm.EnableFace();
		if (sts != pxcmStatus.PXCM_STATUS_NO_ERROR)
		{
			Debug.LogError("PXCSenseManager.EnableFace: " + sts);    
		}

		faceAnalyzer = psm.QueryFace();
		if (faceAnalyzer == null)
		{
			Debug.LogError("PXCSenseManager.QueryFace");    
			OnDisable();
			return;
		}


		sts = psm.Init();
		if (sts != pxcmStatus.PXCM_STATUS_NO_ERROR)
		{
			Debug.LogError("PXCMSenseManager.Init Failed");    
			OnDisable();
			return;
		}

        // Configuration
        PXCMFaceConfiguration cfg = faceAnalyzer.CreateActiveConfiguration();
        cfg.detection.maxTrackedFaces   =   2;
		cfg.detection.smoothingLevel = PXCMFaceConfiguration.SmoothingLevelType.SMOOTHING_MEDIUM;
        cfg.detection.isEnabled         =   true;
        cfg.landmarks.isEnabled         =   true;
        cfg.pose.isEnabled              =   true;
        // Expression tracking has its own face limit, set here to match detection.
        cfg.QueryExpressions().properties.maxTrackedFaces   =   2;
        cfg.QueryExpressions().Enable();
		cfg.QueryExpressions().EnableExpression(PXCMFaceData.ExpressionsData.FaceExpression.EXPRESSION_MOUTH_OPEN);
		cfg.QueryExpressions().EnableExpression(PXCMFaceData.ExpressionsData.FaceExpression.EXPRESSION_KISS);

        cfg.EnableAllAlerts();
        cfg.ApplyChanges();
        // The configuration object is disposed once its changes are applied.
        cfg.Dispose();

	}
	
	// Update is called once per frame
	void Update () {

        PXCMRectI32     face_rectangle;
		// On the first call this default rectangle becomes the baseline for both players, so both
		// baselines have x = 0 and y = 200.
		face_rectangle.x = face_rectangle.w = face_rectangle.h = 0;
		face_rectangle.y = 200;
		if(firstAcquisition[0]==-1)
		{
			firstAcquisition[0]=0;
			startRect[0] = face_rectangle;
		}
		else
		{
			float rotation = Input.GetAxisRaw("Horizontal2"); 

			// Maps the raw axis value r in [-1, 1] to x = 200·asin(r) and y = 200·acos(r); e.g. r
			// = 0.1 gives x = 20 and y = 294.
			face_rectangle.x = Convert.ToInt32(200*Mathf.Asin(rotation)) ;
			face_rectangle.y = Convert.ToInt32(200*Mathf.Acos(rotation)) ;

			face_rectangle.w = 10;
			face_rectangle.h = 10;

			// The baseline direction is (200, 0), which normalizes to (1, 0).
			Vector2 dirAnglStart = new Vector2 (startRect[0].y, 0) ;
			dirAnglStart.Normalize();

			Vector2 dirAnglStop = new Vector2 ((face_rectangle.y), (face_rectangle.x - startRect[0].x)) ;
			dirAnglStop.Normalize ();


			float dotProd=Vector2.Dot(dirAnglStart, dirAnglStop);
			// Angle in degrees between the baseline and the new direction; for r = 0.1 the
			// direction (294, 20) is about 3.9 degrees off.
			float deltaAng = Mathf.Acos (dotProd)*Mathf.Rad2Deg;

			deltaAngMax[0]=20.0f;
			// Scales so that 20 degrees gives full range, taking the sign from the direction's y:
			// r = 0.1 gives about -0.19, while r = 0.5 gives about 27 degrees, which clamps to -1.
			destAngle[0] = Mathf.Clamp(-Mathf.Sign(dirAnglStop.y) * deltaAng / deltaAngMax[0], -1, 1);
		}

		//second player
		if(firstAcquisition[1]==-1)
		{
			firstAcquisition[1]=0;
			startRect[1] = face_rectangle;
		}
		else
		{

			float rotation = Input.GetAxisRaw("Horizontal1"); 


			face_rectangle.x = Convert.ToInt32(200*Mathf.Asin(rotation)) ;
			face_rectangle.y = Convert.ToInt32(200*Mathf.Acos(rotation)) ;

			face_rectangle.w = 10;
			face_rectangle.h = 10;


			Vector2 dirAnglStart = new Vector2 (startRect[1].y, 0) ;
			dirAnglStart.Normalize();

			Vector2 dirAnglStop = new Vector2 ((face_rectangle.y), (face_rectangle.x - startRect[1].x)) ;
			dirAnglStop.Normalize ();


			float dotProd=Vector2.Dot(dirAnglStart, dirAnglStop);
			float deltaAng = Mathf.Acos (dotProd)*Mathf.Rad2Deg;


			deltaAngMax[1]=20.0f;
			destAngle[1] = Mathf.Clamp(-Mathf.Sign(dirAnglStop.y) * deltaAng / deltaAngMax[1], -1, 1);
		}


		if(firstAcquisition[0]!=-1 && firstAcquisition[1]!=-1)
		{
			// Assigns values by comparing baseline x positions; with both baselines at 0 the
			// comparison is false, so ManPlayer gets the value from "Horizontal1" and WomanPlayer
			// the one from "Horizontal2".
			if(startRect[0].x>startRect[1].x)
			{
				wavingMgr[0].WavePercentage = destAngle[0] ;
				wavingMgr[0].SetEmotion(plEmo[0]);
				wavingMgr[1].WavePercentage =  destAngle[1] ;
				wavingMgr[1].SetEmotion(plEmo[1]);
			}
			else
			{
				wavingMgr[0].WavePercentage = destAngle[1] ;
				wavingMgr[0].SetEmotion(plEmo[1]);
				wavingMgr[1].WavePercentage = destAngle[0] ;
				wavingMgr[1].SetEmotion(plEmo[0]);
			}
		}
		else
		{
			wavingMgr[0].WavePercentage = destAngle[0] ;
			wavingMgr[1].WavePercentage = destAngle[0] ;
			wavingMgr[0].SetEmotion(plEmo[0]);
			wavingMgr[1].SetEmotion(plEmo[0]);
		}

    }

    /// <summary>
    /// The face module came from psm, so it is released before psm. Start also calls this when
    /// QueryFace or Init fails.
    /// </summary>
    void OnDisable()
    {
        if (faceAnalyzer != null) faceAnalyzer.Dispose();
        if (psm!=null)psm.Dispose();
    }


}
