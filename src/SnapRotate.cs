using UnityEngine;

/// <summary>
/// Rotates a ring in steps of one block position while it is within reach, and tracks which
/// position faces the player.
/// </summary>
public class SnapRotate : MonoBehaviour
{
	public int i_rotateNumber = 8;					//number of available block positions on ring;
	private float f_rotateDegree = 45f;				//number of degrees to turn (360/block positions);
	/// <summary>
	/// Starts at 2, the block at the bottom, matching the block the menu ring always keeps on.
	/// </summary>
	private int i_position = 2;						//current position of ring;
	private bool b_invertControl;													//whether to invert controls, depending on preferences;

	private bool b_active;															//whether the ring is active or not;
	/// <summary>
	/// Read from the screen width each frame before the touches, so a resize or rotation moves it.
	/// </summary>
	private int screenMid;															//mid point to split touch screen into two regions;
	
	private void Start ()
	{
		// 360 divided by the count, so eight positions turn 45 degrees each.
		f_rotateDegree = 360f/i_rotateNumber;			//calculate the rotate degree;
	} 
	 
	private void Update ()
	{
		Rotation();
		Lights();
	}

	private void Rotation()
	{
		// Takes input only between z 2 and 7, the stretch just before the pass check in Ring at z
		// 2.
		if (this.transform.position.z >= 2f && this.transform.position.z < 7f && !GameObject.Find("RingManager").GetComponent<RingManager>().GetGameOver() && !GameObject.Find("RingManager").GetComponent<RingManager>().GetPaused())
		{
			b_active = true;
		}
		else 
		{
			b_active = false;
		}
		
		if (b_active)
		{
			if (!PlayerPrefs.HasKey("InvertedControls"))								//if the player has not chosen an option for inverted controls,
			{
				PlayerPrefs.SetInt("InvertedControls", 0);										//set a controls preference flag,
				PlayerPrefs.Save();																//and save it ;
			}

			if (Input.GetKeyDown(KeyCode.LeftArrow))									// check if key press
			{						
				int i_invertControls = PlayerPrefs.GetInt("InvertedControls");					//retrieve player prefs as int,
				if (i_invertControls == 0)														//if preference is off,
				{
					LeftTurn();																		//turn left;
				}
				else if (i_invertControls == 1)													//else if the preference is on,
				{
					RightTurn();																	//turn right;
				}
			}
			
			else if (Input.GetKeyDown(KeyCode.RightArrow)) // check if key press
			{						
				int i_invertControls = PlayerPrefs.GetInt("InvertedControls");					//retrieve player prefs as int,
				if (i_invertControls == 0)														//if preference is off,
				{
					RightTurn();																	//turn right;
				}
				else if (i_invertControls == 1)													//else if the preference is on,
				{
					LeftTurn();																		//turn left;
				}				
			}
			
			screenMid = Screen.width/2;												//mid point of the screen as it is now;
			
			// Every touch that starts this frame turns once, so two taps in one frame give two
			// turns.
			for (int i = 0; i < Input.touchCount; ++i)												//for each touch input,
			{
				Touch t = Input.GetTouch(i);																//get touch inputs;
				if (t.phase == TouchPhase.Began)													//if touch phase has begun,
				{
					if (t.position.x < screenMid) // check if touch is on left side of screen 	//if the left side of the touched screen;
					{
						int i_invertControls = PlayerPrefs.GetInt("InvertedControls");					//retrieve player prefs as int,
						if (i_invertControls == 0)														//if preference is off,
						{
							LeftTurn();																		//turn left;
						}
						else if (i_invertControls == 1)													//else if the preference is on,
						{
							RightTurn();																	//turn right;
						}	
					}
					if (t.position.x >= screenMid) // check if touch is on right side of screen 	//if the right side of the touched screen;
					{						
						int i_invertControls = PlayerPrefs.GetInt("InvertedControls");					//retrieve player prefs as int,
						if (i_invertControls == 0)														//if preference is off,
						{
							RightTurn();																	//turn right;
						}
						else if (i_invertControls == 1)													//else if the preference is on,
						{
							LeftTurn();																		//turn left;
						}	
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The position index goes up by one and wraps from the last index to 0, matching one step of
	/// rotation.
	/// </summary>
	private void LeftTurn()										//turns the ring anticlockwise;
	{
		this.transform.Rotate(new Vector3(0, 0, 1), f_rotateDegree); 	//rotates the ring anticlockwise by given amount in rotateDegree;
		i_position = i_position + 1;									//increases the block position number;
		if (i_position > i_rotateNumber-1)								//resetting block position number if greater than block positions available;	
		{
			i_position = 0;	
		}
	}
	
	/// <summary>
	/// Goes down by one and wraps from 0 to the last index.
	/// </summary>
	private void RightTurn()									//turns the ring clockwise;
	{
		this.transform.Rotate(new Vector3(0, 0, 1), -f_rotateDegree); //rotates the ring clockwise by given amount in rotateDegree;
		i_position = i_position - 1;									//decreases the block position number;
		if (i_position < 0)												//resetting block position number if less than block positions available;	
		{
			i_position = i_rotateNumber-1;	
		}
	}
	
	private void Lights()										//toggles lights on and off, depending on whether the ring is active or not;
	{
		if (b_active)
		{
			// Needs a Light component on the ring; it lights only while the ring takes input.
			this.light.enabled = true;
		}
		else 
		{
			this.light.enabled = false;
		}
	}
	
	public int GetPosition()									//called by ring to get position of block;
	{
		return i_position;
	}
}
