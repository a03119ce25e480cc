using UnityEngine;

/// <summary>
/// Builds a six-point flat mesh centred on the origin at Start and gives it shaderMat.
/// </summary>
public class DoubleQuadGenerator : MonoBehaviour {

    public 	Vector2[] 	polygon;
    public	Material	shaderMat;
    [SerializeField]
	private float	m_fWidth = 1.0f;
    [SerializeField]
	private float	m_fHeight = 1.0f;


    // Use this for initialization
    void Start () {
        // make sure we have a renderer
	    if( GetComponent<MeshRenderer>() == null)
	    {
		    // Both components must exist before colliderToMesh reads them.
		    gameObject.AddComponent<MeshRenderer>();
	    }
        // make sure we have a mesh filter
	    if( transform.GetComponent<MeshFilter>() == null)
	    {
		    gameObject.AddComponent<MeshFilter>();
	    }
        // generate our polygon
	    polygon = generateRandomPolygon( m_fWidth, m_fHeight );
	    colliderToMesh( polygon );
	}

    Vector2[] generateRandomPolygon( float fWidth, float fHeight )
    {
        // create our array of points
        Vector2[] arrayPts = new Vector2[6];

        // always start off left and below the origin
        arrayPts[0] = new Vector2( -fWidth * 0.5f, -fHeight * 0.5f );
        // always start off left and above the origin
        arrayPts[1] = new Vector2( -fWidth * 0.5f, +fHeight * 0.5f );
        // always start off right and below the origin
        arrayPts[2] = new Vector2( +fWidth * 0.5f, -fHeight * 0.5f );
        // always end off right and above the origin
        arrayPts[3] = new Vector2( +fWidth * 0.5f, +fHeight * 0.5f );

        // another hack to get the polygon triangulating
        arrayPts[4] = new Vector2( fWidth * 0.25f, -fHeight * 0.5f );
        // 0.251 rather than 0.25 keeps this point from lying exactly above point 4. With width 1
        // they sit at x 0.25 and x 0.251.
        arrayPts[5] = new Vector2( fWidth * 0.251f, fHeight * 0.5f );

        return arrayPts;
    }

    void normalize( float[] afVector )
    {
	    float fLengthSum = 0.0f;
	    for( var i=0; i<afVector.Length; i++ )
	    {
            fLengthSum += afVector[i] * afVector[i];
	    }

	    fLengthSum = Mathf.Sqrt( fLengthSum );
	    for( var i=0; i<afVector.Length; i++ )
	    {
            afVector[i] /= fLengthSum;
	    }
    }

    void colliderToMesh( Vector2[] polygon )
    {
        Mesh mesh = new Mesh();

	    // Vertices keep the polygon's order, so the triangulated indices point at the matching
	    // vertices.
	    Vector3[] verts = new Vector3[polygon.Length];

        for( var i = 0; i < polygon.Length; i++ )
	    {
            // what are we doing here? We are converting a 2D point into a 3D point
            // by appending 0.0 into the z. 
            // And why? Well, we need 3D verts to create our mesh...
            verts[i] = new Vector3( polygon[i].x, polygon[i].y, 0.0f );
	    }
	    mesh.vertices = verts;
	    
        Triangulator tris = new Triangulator( polygon );

        int [] indices = tris.Triangulate();

	    // Unity checks triangle indices against the vertex count, so vertices have to be assigned
	    // first.
	    mesh.triangles = indices;

        // Damn we assign a mesh
        // This is why we need to create the mesh with verts
        gameObject.GetComponent<MeshFilter>().mesh = mesh;
	    GetComponent<MeshRenderer>().material = shaderMat;
    }
}
