/*
 * Builds one flat quad in the XZ plane between two points at start, places it at this object's
 * position at half scale on the Ambient layer, then fades and destroys it after the lifespan.
 */
using UnityEngine;

public class PolyTest : MonoBehaviour {

	// Use this for initialization
	void Start () {

		createSegment(new Vector3(0f,0f,0f), new Vector3(1f, 0f, 1f), 0.5f, 5f);
	}

	GameObject createSegment(Vector3 start, Vector3 end, float radius, float lifespan)
	{
		Vector3 forwards = new Vector3(end.x - start.x, 0, end.z - start.z);
		// Turning forwards a quarter turn within XZ gives the side offset: for start (0,0,0) and
		// end (1,0,1) it is (-1,0,1), about (-0.71,0,0.71) once normalized.
		Vector3 leftwards = new Vector3(-1*forwards.z, 0, forwards.x);
		
		Mesh mesh = new Mesh();
		
		Vector3[] vertices = new Vector3[4];
		Vector2[] UVs = new Vector2[4];
		// Two triangles sharing the edge between vertices 1 and 2 cover the quad.
		int[] tris = new int[] { 0, 1, 2, 2, 1, 3 };
		vertices[0] = start + (leftwards.normalized);
		vertices[1] = end + (leftwards.normalized);
		vertices[2] = start - (leftwards.normalized);
		vertices[3] = end - (leftwards.normalized);
		
		
		UVs[0] = new Vector2(0, 1);
		UVs[1] = new Vector2(1, 1);
		UVs[2] = new Vector2(0, 0);
		UVs[3] = new Vector2(1, 0);
		
		mesh.vertices = vertices;
		mesh.triangles = tris;
		mesh.uv = UVs;
		mesh.RecalculateNormals();
		
		
		GameObject segment = new GameObject("Quad");
		segment.AddComponent<MeshFilter>().mesh = mesh;
		segment.AddComponent<MeshRenderer>();
		segment.transform.position = this.gameObject.transform.position;
		segment.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		segment.layer = LayerMask.NameToLayer("Ambient");
		
		LeanTween.alpha(segment, 0.0f, lifespan);
		Destroy(segment, lifespan);
		
		return segment;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
