/*
 * Scrolls a material's texture through a grid of sprite cells every frame. Update passes the
 * component's own fields to SetSpriteAnimation. The frame number comes from elapsed time, so the
 * animation runs at fps cells per second and loops after totalCells.
 */
using UnityEngine;
	[System.Serializable]
	public class AnimateTexture : MonoBehaviour 
	{
		public int colCount;
		public int rowCount;
		public int rowNumber;
		public int colNumber;
		public int totalCells;
		public int fps;
		public Vector2 offset;
		
		public AnimateTexture() {
			this.colCount = 4;
			this.rowCount = 4;
			this.totalCells = 4;
			this.fps = 10;
		}
		
		public void Update () {
			SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
		}
		
		public void SetSpriteAnimation (int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps) {
			
			// totalCells and colCount must be above zero. Example: fps 10 at 2.35 s gives index
			// 23, then 23 % 4 = 3, so uIndex 3 and vIndex 0.
			int index = (int)(Time.time * fps);
			index = index % totalCells;
			Vector2 size = new Vector2 (1.0f / colCount, 1.0f / rowCount);
			int uIndex = index % colCount;
			int vIndex = index / colCount;
			// V is measured from the top row down: 1 - size.y is the top cell's bottom edge.
			offset = new Vector2 ((uIndex+colNumber) * size.x, (1.0f - size.y) - (vIndex+rowNumber) * size.y);
			renderer.material.SetTextureOffset ("_MainTex", offset);
			renderer.material.SetTextureScale  ("_MainTex", size);
		}
	}
