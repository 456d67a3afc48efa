using System;
using UnityEngine;

/// <summary>
/// This draws, for each living ball whose position is off-screen, an arrow at the screen edge that
/// points toward it.
/// </summary>
public class EnemyArrow : amGUIElement
{
	
	public BallHealthSystem[] warBalls;																				//Array of players
	public Texture arrowTextureRed;																					//Red arrow texture
	public Texture arrowTextureBlue;																				//Blue arrow texture

	public virtual void OnGUI()                                                                                     //GUI Logic Function
	{
		// Lower GUI.depth is drawn on top, so 1000 keeps the arrows under GUI with smaller depth.
		GUI.depth = (int)      1000;                                                                                //Set Current GUI Depth
		// The scene is searched again on every GUI call while fewer than two balls are known. Once
		// two or more are found the array is kept, so balls spawned later are not added.
		if ( warBalls == null || warBalls.Length <= 1 )
		{
			warBalls = ( BallHealthSystem[] ) FindObjectsOfType( typeof( BallHealthSystem ) );
			Debug.Log("In EnemyArrow.OnGUI(), warBalls.length=" + warBalls.Length);
		}
		for ( int i = 0; i < warBalls.Length; i++ )                                                                 //Cycle To Every Tank
		{
			// A ball is skipped if it is destroyed (Unity's bool check), has no body object, or
			// its body object is inactive.
			if ( ! warBalls[ i ] || warBalls[ i ].bodyObject == null || !warBalls[ i ].bodyObject.active )continue;                                //Tank Is Missing Or Tank Is Dead
			var _point        = (Vector3) Camera.main.WorldToScreenPoint( warBalls[ i ].transform.position );         //Get Screen Coordinates Of the Tank On the Screen;
			if ( _point.z < 0 ) _point *= -1;                                                                       //Region Behind Camera Overlaps With Region Before Camera
			// Atan2(dx, dy) gives 0° for a target straight above the screen centre and 90° for one
			// straight right. This matches the clockwise rotation used by RotateAroundPivot.
			var _angle        = (float)   Mathf.Atan2( _point.x - (float)Screen.width * 0.5f, _point.y - (float)Screen.height * 0.5f ) * 180.0f / Mathf.PI;   //Arrow Rotation Angle
			// The next steps map to centred coordinates from -0.5 to 0.5, with y flipped to GUI's
			// top-down axis. For example, (960, 100) on a 960x640 screen gives (0.5, 0.34375).
			_point.x              /= Screen.width;                                                                  //Normalize Screen Coordinates Of the Tank
			_point.y              /= Screen.height;
			_point.x              -= 0.5f;
			_point.y              *= -1;
			_point.y              += 0.5f;
			// The larger axis decides which edge the direction hits. Dividing by twice that value
			// pushes it to ±0.5 and keeps the direction. For example, (1.0, 0.25) becomes (0.5,
			// 0.125).
			if ( Mathf.Abs( _point.x ) > Mathf.Abs( _point.y ) )                                                    //Get Point Of Intersection With Screen Edge
			{if ( Mathf.Abs( _point.x ) < 0.5f )                          continue;                                 //Enemy Visible On the Screen											
			  _point /= Mathf.Abs( _point.x ) * 2.0f;}											
			else                                                
			{if ( Mathf.Abs( _point.y ) < 0.5f)                          continue;
			  _point /= Mathf.Abs( _point.y ) * 2.0f;}
			// Back to 0..1 and then to pixels, now on the screen border.
			_point += new Vector3( 0.5f, 0.5f, 0f );
            _point.x *= Screen.width;                                                                               //Scale Back To Screen From Normalized Coordinates
            _point.y *= Screen.height;
			// The 37x70 arrow, scaled by iPhoneMul, is centred on the edge point, so half of it
			// lies past the border.
			rect = new Rect( _point.x - 18.5f / amGUIManager.iPhoneMul, _point.y - 35f / amGUIManager.iPhoneMul, 37f / amGUIManager.iPhoneMul, 70f / amGUIManager.iPhoneMul );//Create Rectangle For Arrow
			// RotateAroundPivot changes GUI.matrix. Saving and restoring it stops rotations from
			// adding up across balls.
			var _matrix = GUI.matrix;                                                                               //Rotate Arrow
			GUIUtility.RotateAroundPivot( _angle, _point );
            // teamNumber 0 or below draws blue, and anything above draws red.
            GUI.DrawTexture( rect, warBalls[ i ].teamNumber <= 0 ? arrowTextureBlue : arrowTextureRed );            //Draw Arrow
			GUI.matrix = _matrix;                                                                                   //Restore Matrix
		}                                                                                                           //Cycle Closure
	}
	
}
