/*
 * Shrinks a quad mesh to a zero-width edge and then widens it again by a fraction, moving one pair
 * of vertices and their UVs along x. Start copies the mesh's UVs and vertices, collapses the quad
 * onto one side chosen by LeftToRight, and applies PercentageProgression. SetShiftingPercentage
 * can then be called again to reposition the moving pair from the stored originals. OffSetFade
 * writes a shifted copy of the arrays it is given into a second mesh.
 */
using UnityEngine;

public class BackgroudQuadFader : MonoBehaviour {

    // Mesh Data;
    Mesh mesh;
    public MeshFilter meshFilter;
    public bool LeftToRight;
    // Mesh Dup
    public Mesh faderMesh;
    /// <summary>
    /// Working arrays are written back to the mesh on each change, while the Original arrays are
    /// only assigned in Start, so every percentage is computed from the starting shape rather than
    /// accumulated.
    /// </summary>
    private Vector2[] UVsCurrent;
    private Vector2[] UVsOriginal;
    private Vector3[] VertOriginal;
    private Vector3[] VertCurrent;

    public float PercentageProgression;
    public float FadingSpeed = 0.1f;
    public float FadingOffSet = 1;
    // Use this for initialization
    void Start () {
        // Reads the mesh through GetComponent rather than the meshFilter field; the code below
        // indexes entries 0 to 3, so the mesh needs at least four vertices and UVs.
        mesh = GetComponent<MeshFilter>().mesh;
        if (LeftToRight)
        {
            //set uv flips
            UVsOriginal = mesh.uv;
            UVsCurrent = new Vector2[UVsOriginal.Length];
            // Entries 1 and 3 are placed on original 3 and entries 0 and 2 on original 0, so the
            // quad starts collapsed on that edge, and entries 1 and 2 are the ones that later
            // move.
            UVsCurrent[3] = UVsCurrent[1] = UVsOriginal[3];
            UVsCurrent[0] = UVsCurrent[2] = UVsOriginal[0];
            mesh.uv = UVsCurrent;
            //set vertices flip
            VertOriginal = mesh.vertices;
            VertCurrent = new Vector3[VertOriginal.Length];
            VertCurrent[1] = VertCurrent[3] = VertOriginal[3];
            VertCurrent[2] = VertCurrent[0] = VertOriginal[0];
            mesh.vertices = VertCurrent;
        }
        else
        {
            //set uv flips
            UVsOriginal = mesh.uv;
            UVsCurrent = new Vector2[UVsOriginal.Length];
            // Mirror of the other branch: the quad collapses onto original entries 1 and 2, and
            // entries 3 and 0 are the ones that move.
            UVsCurrent[3] = UVsCurrent[1] = UVsOriginal[1];
            UVsCurrent[0] = UVsCurrent[2] = UVsOriginal[2];
            mesh.uv = UVsCurrent;
            //set vertices flip
            VertOriginal = mesh.vertices;
            VertCurrent = new Vector3[VertOriginal.Length];
            VertCurrent[3] = VertCurrent[1] = VertOriginal[1];
            VertCurrent[0] = VertCurrent[2] = VertOriginal[2];
            mesh.vertices = VertCurrent;

        }
        // Applies the inspector value once, so the quad's first rendered width already matches
        // PercentageProgression.
        SetShiftingPercentage(PercentageProgression);
	}
	// Update is called once per frame
	void Update () {
    }
    public void SetShiftingPercentage(float _percentage)
    {
        
        // Does nothing until Start has assigned mesh, so calls made before Start are dropped
        // instead of touching the unset arrays.
        if(mesh != null)
        {
            if (!LeftToRight)
            {
                // The UV x is 1 minus the scaled original, e.g. an original x of 1 and a
                // percentage of 0.25 gives 0.75.
                UVsCurrent[3] = new Vector2(1-UVsOriginal[1].x * _percentage,  UVsOriginal[3].y);
                UVsCurrent[0] = new Vector2( 1-UVsOriginal[2].x * _percentage,  UVsOriginal[0].y);
                mesh.uv = UVsCurrent;
                // Linear interpolation in x from the collapsed edge back to the original position:
                // at 0 the vertex sits on original 1, at 1 on original 3. With originals at x =
                // 0.5 and x = -0.5, a percentage of 0.25 gives x = 0.25. The z coordinate is reset
                // to 0.
                VertCurrent[3] = new Vector3((VertOriginal[3].x - VertOriginal[1].x) * _percentage + VertOriginal[1].x,  VertOriginal[3].y, 0);
                VertCurrent[0] = new Vector3((VertOriginal[0].x - VertOriginal[2].x) * _percentage + VertOriginal[2].x,  VertOriginal[0].y, 0);
                mesh.vertices = VertCurrent;
            }
            else
            {
                UVsCurrent[1] = new Vector2( UVsOriginal[1].x * _percentage,  UVsOriginal[1].y);
                UVsCurrent[2] = new Vector2( UVsOriginal[2].x * _percentage,  UVsOriginal[2].y);
                mesh.uv = UVsCurrent;
                // Same interpolation, here from original 3 toward original 1.
                VertCurrent[1] = new Vector3( (VertOriginal[1].x - VertOriginal[3].x) * _percentage + VertOriginal[3].x,  VertOriginal[1].y, 0);
                VertCurrent[2] = new Vector3( (VertOriginal[2].x - VertOriginal[0].x) * _percentage + VertOriginal[0].x,  VertOriginal[2].y, 0);
                mesh.vertices = VertCurrent;
            }
        }
    }
    void OffSetFade(Vector2[] _UVs,Vector3[] _Vertexes)
    {
        // Only runs when a second mesh is assigned; new arrays are built, so the passed ones are
        // not changed.
        if(faderMesh != null)
        {
            Vector2[] UVs = new Vector2[_UVs.Length];
            Vector3[] Vertexes = new Vector3[_Vertexes.Length];
            UVs[3] = _UVs[1];
            UVs[0] = _UVs[2];
            Vertexes[3] = _Vertexes[1];
            Vertexes[0] = _Vertexes[2];
            UVs[1] = new Vector2(_UVs[3].x + FadingOffSet,  _UVs[3].y);
            UVs[0] = new Vector2(_UVs[2].x + FadingOffSet, _UVs[2].y);
            faderMesh.uv = UVs;
            Vertexes[1] = new Vector3(_Vertexes[3].x + FadingOffSet,  _Vertexes[3].y, _Vertexes[3].z);
            Vertexes[0] = new Vector3(_Vertexes[2].x + FadingOffSet,  _Vertexes[2].y, _Vertexes[2].z);
            faderMesh.vertices = Vertexes;
        }
    }
}
