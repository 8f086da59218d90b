using UnityEngine;

public class Water : MonoBehaviour
{
    public string sortingLayer;
    public int orderInLayer;

    public float width;
    public float height;
    /// <summary>
    /// The mesh has splits + 1 quads and 4 + 2 * splits vertices; splits 3 gives 4 quads and 8
    /// vertices.
    /// </summary>
    public uint splits;

    public bool realTimeEdit;

    float t;
    public float speed;

    bool back;

    MeshFilter meshFilter;

    /// <summary>
    /// Starts at 5 but is clamped to 1 on the first frame, then swings between 0 and 1 at one unit
    /// per second.
    /// </summary>
    float up_down = 5;

    // Use this for initialization
    void Start()
    {
        //Assing the sorting layer and sorting order to the renderer
        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();

        meshRenderer.sortingLayerName = sortingLayer;
        meshRenderer.sortingOrder = orderInLayer;

        //Create the mesh
        meshFilter = GetComponent<MeshFilter>();
        Mesh m = new Mesh();
        meshFilter.mesh = m;
        GenerateMesh(m);
    }

    // Update is called once per frame
    void Update()
    {

        //If real time editing is enabled, regenerate the mesh every 
        //frame with new values for splits, width, and height
        if (realTimeEdit)
        {
            Mesh m = meshFilter.mesh;
            // Cleared first so a changed vertex count can't leave triangles indexing the old
            // array.
            m.Clear();
            GenerateMesh(m);
        }



        // vertices is a copy; changes only take effect once assigned back below.
        Mesh mesh = meshFilter.mesh;
        Vector3[] vertices = mesh.vertices;
        //Move the top vertices in a wave
        for (int i = 0; i < vertices.Length; i++)
        {
            // Even indices are the top edge at y = height; odd ones stay on the bottom at y 0.
            if (i % 2 == 0)
            {
                // Amplitude is 1 / (10 + 5 * up_down): 0.1 at up_down 0, about 0.067 at 1.
                vertices[i].y = height + Mathf.Sin(vertices[i].x + t * Mathf.Sin(vertices[i].x)) / (10 + 5 * up_down);
            }
        }

        mesh.vertices = vertices;

        t += Time.deltaTime * speed;
        if (t >= 360)
        {
            t -= 360;
        }

        if (back)
        {
            up_down -= Time.deltaTime;
            if (up_down <= 0)
            {
                up_down = 0;
                back = false;
            }
        }

        else
        {
            up_down += Time.deltaTime;
            if (up_down >= 1)
            {
                up_down = 1;
                back = true;

            }
        }

    }

    void GenerateMesh(Mesh mesh)
    {
        //Create the vertex array and normal array with the length 
        //based on the amount of splits we want to have
        Vector3[] verts = new Vector3[4 + (splits * 2)];
        Vector3[] normals = new Vector3[4 + (splits * 2)];

        // Two triangles per quad, three indices each: splits 3 gives 24 indices.
        int[] triangles = new int[((splits + 1) * 3) * 2];

        //create vertices and normals based on how many splits times the split width is
        float quarter = (width / 2) / (splits + 1);
        // Each top and bottom pair shares an x. With width 4 and splits 1, quarter is 1 and the
        // pairs sit at x -2, 0 and 2.
        for (int i = 0; i < verts.Length; i += 2)
        {
            verts[i].x = (-width / 2) + (i * quarter);


            verts[i].y = height;
            verts[i].z = 0;

        
            verts[i + 1].x = (-width / 2) + (i * quarter);
            verts[i + 1].y = 0;
            verts[i + 1].z = 0;
            

            normals[i] = -Vector3.forward;
            normals[i + 1] = -Vector3.forward;
        }

        //create the triangles
        int triangleCounter = 0;
        for (int i = 0; i < triangles.Length; i += 6)
        {
            // Index order makes each triangle clockwise as seen from the default camera, which
            // Unity treats as the front face.
            triangles[i + 2] = triangleCounter;
            triangles[i + 1] = triangleCounter + 1;
            triangles[i] = triangleCounter + 2;

            triangles[i + 5] = triangleCounter + 1;
            triangles[i + 4] = triangleCounter + 3;
            triangles[i + 3] = triangleCounter + 2;

            // Moves one column along, which is two vertices.
            triangleCounter += 2;
        }
        //assign the data
        mesh.vertices = verts;
        mesh.normals = normals;
        mesh.triangles = triangles;
    }

    //Use this for resetting the Sorting Layer Name and Sorting Order
    //in real time
    public void OnValidate()
    {
        // Runs in the editor when inspector values change, so sorting updates without entering
        // play mode.
        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
        meshRenderer.sortingLayerName = sortingLayer;
        meshRenderer.sortingOrder = orderInLayer;
    }
}
