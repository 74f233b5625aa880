/*
 * Animates the renderer's texture by changing its offset each frame, either scrolling it
 * continuously when isFlow is set or stepping through a sprite sheet of _columnCount by _rowCount
 * frames at _framePerSecond.
 */
using UnityEngine;

public class TexOffsetController : MonoBehaviour {
	
	public float _columnCount = 1.0f;		//动画图片数量
	public float _rowCount = 4.0f;

	public int _framePerSecond = 8;	//动画速度

	private float _colIndex;

	private float _rowIndex;
	
	public float yOffset = 1.0f;

	public bool isFlow;

	public bool isColFlow;

	public bool isRowFlow;

	public float flowSpeed;
	
	private float _colFlow;

	private float _rowFlow;

	private bool _isPlay;

	float myTime;

	void Start () {

		_rowIndex = _rowCount - 1;	
	}
	
	void Update () {
	
		if(isFlow) {

			if(isColFlow) {
				
				_colFlow += Time.deltaTime * flowSpeed;
				
				// Wraps the scroll back into the range -1 to 1 so the offset does not grow without
				// bound.
				if(_colFlow > 1.0){
					
					_colFlow -= 1;
					
				}
				else if(_colFlow < -1.0) {
					
					_colFlow += 1;
				}
			}

			if(isRowFlow) {

				_rowFlow += Time.deltaTime * flowSpeed;

				if(_rowFlow > 1.0){
					
					_rowFlow -= 1;
					
				}
				else if(_rowFlow < -1.0) {
					
					_rowFlow += 1;
				}

			}
			
			renderer.material.mainTextureOffset = new Vector2(_colFlow, _rowFlow);
		}
		else {

			myTime += Time.deltaTime;

			// With _framePerSecond 8, the column advances 8 times per second, e.g. after 0.5 s the
			// index is floor(4) = 4.
			_colIndex = Mathf.Floor(myTime * _framePerSecond);

			_colIndex = _colIndex % _columnCount;

			if(_colIndex != 0) {

				_isPlay = true;
			}

			// The row moves only when the column returns to 0 after a nonzero frame. For example,
			// with 4 columns the row drops by yOffset after frames 0 to 3, and a drop from row 0
			// to -1 wraps to the top row.
			if(_isPlay && _colIndex == 0) {

				_rowIndex -= yOffset;
				
				if(_rowIndex == -1) {
					
					_rowIndex = _rowCount - 1;
				}
				
				_isPlay = false;
			}
	
			renderer.material.mainTextureScale = new Vector2(1.0f / _columnCount, 1.0f / _rowCount);
			
			// For example, with 4 rows and _rowIndex 3, the vertical offset is 0.75.
			renderer.material.mainTextureOffset = new Vector2(1.0f / _columnCount * _colIndex, 1.0f / _rowCount * _rowIndex);
		}
			
	}
}
