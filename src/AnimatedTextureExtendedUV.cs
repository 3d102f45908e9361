using UnityEngine;

public class AnimatedTextureExtendedUV : MonoBehaviour 
{
	public int totalCells = 4;
	public int colCount;
	public int rowCount;
	public int rowNumber;
	public int colNumber;
	public int fps = 10;
	
	void Update()
	{
		SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
	}
	
	void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
	{
		//Calculate index
		int index = (int)(Time.time * fps);
		//Repeat when exhausting all cells
		index = index % totalCells;
		
		//Size of every cell
		float sizeX = 1.0f / colCount;
		// colCount and rowCount must not be zero, or the cell size becomes infinite.
		float sizeY = 1.0f / rowCount;
		Vector2 size = new Vector2(sizeX, sizeY);
		//Split into horizontal and vertical index
		int uIndex = index % colCount;
		int vIndex = index / colCount;
		
		//Build offset
		float offsetx = (uIndex+colNumber)*size.x;
		// V is flipped because texture V counts from the bottom while rows count from the top.
		float offsety = (1.0f - size.y) - (vIndex+rowNumber)*size.y;
		Vector2 offset = new Vector2(offsetx,offsety);		
		//Apply to the texture
		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);
	}
}
