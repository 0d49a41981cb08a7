using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Background ring for the main menu; it scrolls toward the camera and respawns itself far away,
/// with no scoring or rotation.
/// </summary>
public class MainMenuRing : MonoBehaviour
{
	public GameObject ringPrefab;				//prefab to instantiate rings from;
	private float f_speed;						//speed of rings;
	private int i_safeBlocks;					//number of safe blocks;
	private List<GameObject> fullBlockList = new List<GameObject>();	//list of all block objects on a ring;
	private List<GameObject> safeBlockList = new List<GameObject>();	//list of only safe block objects on a ring;
	private MainMenuManager mainMenuMgr;				//manager script from which speed and safe blocks are drawn;
	
	private void Start () // when ring is spawned;
	{
		mainMenuMgr = GameObject.Find("MainMenuManager").GetComponent<MainMenuManager>();		//import Main Menu Manager script;
		f_speed = mainMenuMgr.GetSpeed();														//set speed to speed value in Main Menu Manager;	
		Randomise();																			//randomise the ring;
	}
	
	private void Update () // every frame;
	{
		f_speed = mainMenuMgr.GetSpeed();														//constantly update speed value from Main Menu Manager;	
		transform.Translate(new Vector3(0, 0, -f_speed * Time.deltaTime));						//move ring forwards at given speed;
		// Spawns its replacement at z 24.5 before destroying itself, so the number of rings in
		// view stays constant.
		if (transform.position.z < -5.5f)														//when ring leaves the camera view;
		{
			Instantiate(ringPrefab, new Vector3(0, 0, 24.5f), Quaternion.identity);					//instantiate new ring;
			Destroy(gameObject);																	//and delete itself;
		}
	}
	
	/// <summary>
	/// Shows a random set of blocks but always keeps the bottom block (child 2) on, so the empty
	/// path is never shown as blocked.
	/// </summary>
	private void Randomise() // at the start of a ring and when a ring is spawned, randomise the ring;
	{
		i_safeBlocks = mainMenuMgr.GetSafeBlocks();												//decide number of safe blocks by importing value from Main Menu Manager;
		// Fixed at eight here, so the ring prefab must have at least eight child blocks.
		int i_rotateNumber = 8;																	//set number of available block positions;
		fullBlockList.Clear();																	//clear both lists of blocks;
		safeBlockList.Clear();							
		
		for (int i = 0; i < i_rotateNumber; i++)										//for eight possible block positions;
		{
			fullBlockList.Add(this.transform.GetChild(i).gameObject); 						//add all block objects to "fullBlockList" list;
			this.transform.GetChild(i).gameObject.SetActive(false);							//and set them to inactive;
		}
		
		// Index 2 matches the starting position in SnapRotate, which is the block facing the
		// player.
		int position = 2;																		//activate block at bottom of the ring,
		GameObject bottomBlock = fullBlockList[position];										//store it in a bottomBlock object,
		bottomBlock.SetActive(true);															//set it to active,
		safeBlockList.Add(bottomBlock);															//add it to the safeBlockList list,
		fullBlockList.Remove(bottomBlock);														//and remove it from the full block list;
		
		// Ends only if the safe block count is at most eight; the bottom block already counts as
		// one, so a count of 1 or less adds nothing.
		while(safeBlockList.Count < i_safeBlocks)												//until num. of safe blocks matches expected randomised number,
		{			
			position = Random.Range(0, fullBlockList.Count);									//pick a random position on the ring from fullBlockList,
			GameObject tempBlock = fullBlockList[position];										//store that block in a temporary object,
			tempBlock.SetActive(true);															//set that object to be active,
			safeBlockList.Add(tempBlock);														//add that object to "safeBlockList" list,
			fullBlockList.Remove(tempBlock);													//and remove it from "fullBlockList" list;
		}																						//repeat this process until correct number of safe blocks are generated;
	}
}
