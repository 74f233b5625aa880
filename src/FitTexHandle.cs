/*
 * Turns a screenshot into a semi-transparent textured square on this object. CreateQuad builds a 1
 * by 1 mesh in the XZ plane with the caller's four UVs, adds a mesh filter and renderer using mat,
 * then moves the object far from the origin and applies the texture.
 */
using UnityEngine;

public class FitTexHandle : MonoBehaviour {

	public Material mat;

	private float m_width = 1f;

	private float m_length = 1f;


	/// <summary>
	/// UVs pair with corners in order: uvOne at (-0.5, -0.5), uvTwo at (-0.5, 0.5), uvThree at
	/// (0.5, 0.5) and uvFour at (0.5, -0.5) in x and z.
	/// </summary>
	public void CreateQuad(Vector2 uvOne,Vector2 uvTwo,Vector2 uvThree,Vector2 uvFour,Texture2D ScreenShotTex)
	{
		Vector3[] newVertices = new Vector3[4]; 
		Vector3[] newNormals = new Vector3[4];
		Vector2[] newUVs = new Vector2[4];

		// Set the four points of the quad
		newVertices[0] = new Vector3(-0.5f * m_width, 0, -0.5f * m_length);
		newUVs[0] = uvOne ;
		newNormals[0] = Vector3.up;
		
		newVertices[1] = new Vector3(-0.5f * m_width, 0,  0.5f * m_length);
		newUVs[1] = uvTwo ;
		newNormals[1] = Vector3.up;
		
		newVertices[2] = new Vector3( 0.5f * m_width, 0,  0.5f * m_length);
		newUVs[2] = uvThree ;
		newNormals[2] = Vector3.up;
		
		newVertices[3] = new Vector3( 0.5f * m_width, 0, -0.5f * m_length);
		newUVs[3] = uvFour ;
		newNormals[3] = Vector3.up;
		
		// Set the 2 triangles to make a quad and connect the points
		int[] newTriangles = new int[6];
		newTriangles[0] = 0;
		newTriangles[1] = 1;
		newTriangles[2] = 2;
		
		newTriangles[3] = 0;
		newTriangles[4] = 2;
		newTriangles[5] = 3;
		
		// Set everything in the mesh
		Mesh newMesh = new Mesh();
		
		newMesh.vertices = newVertices;
		newMesh.normals = newNormals;
		newMesh.uv = newUVs;
		newMesh.triangles = newTriangles;
		newMesh.RecalculateBounds();

		MeshFilter newMeshFilter = gameObject.AddComponent<MeshFilter>();
		if(newMeshFilter != null)
		{
			newMeshFilter.sharedMesh = newMesh;
		}

		MeshRenderer newMeshRenderer = gameObject.AddComponent<MeshRenderer>();
		// The materials getter returns an array copy, so slot 0 is replaced in the copy and the
		// array is written back.
		Material[] newMatArray = newMeshRenderer.materials;
		newMatArray[0] = mat;
		newMeshRenderer.materials = newMatArray;

		transform.position = new  Vector3(20000,20000,1);
		// Rotating 270° about X turns the mesh's up-facing side toward -Z; scale 0.75 makes the
		// square 0.75 units wide.
		transform.rotation = Quaternion.Euler(270f,0,0);
		transform.localScale = 0.75f * Vector3.one;
		renderer.material.color = new Color(1,1,1,0.8f);
		renderer.material.mainTexture = ScreenShotTex;

	}

}
