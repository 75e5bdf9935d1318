/*
 * Turns this object's mesh inside out at start. Swapping the first and third index of each
 * triangle reverses its winding so the faces render from inside, and each U coordinate is
 * mirrored.
 */
using UnityEngine;


public class FlipNormals : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		MeshFilter filter = GetComponent(typeof (MeshFilter)) as MeshFilter;
		Mesh _mesh = filter.mesh;
		
		int[] triangles = _mesh.triangles;

		for (int i = 0; i < triangles.Length /3; i++)
		{
			int tmp = triangles[i * 3];
            triangles[i * 3] = triangles[i * 3 + 2];
            triangles[i * 3 + 2] =  tmp;
        }
		                 
		_mesh.triangles = triangles;

        Vector2[] uvs = _mesh.uv;
        for (int i = 0; i < uvs.Length; i++) uvs[i] = new Vector2(1 - uvs[i].x, uvs[i].y);
        _mesh.uv = uvs;
    }
}
