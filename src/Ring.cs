using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game ring: moves toward the player, picks its blocks and bonus or hazard blocks once, and
/// reports the outcome once as it reaches the player.
/// </summary>
public class Ring : MonoBehaviour
{
	public GameObject ringPrefab;				//prefab to instantiate rings from;
	private float f_speed;						//speed of rings;
	private int i_safeBlocks;					//number of safe blocks;
	private bool b_hasPassed = false;			//bool to ensure RingPassed is only called once per ring;
	private List<GameObject> fullBlockList = new List<GameObject>();	//list of all block objects on a ring;
	private List<GameObject> safeBlockList = new List<GameObject>();	//list of only safe block objects on a ring;
	private List<GameObject> bonusBlockList = new List<GameObject>();	//list of only bonus block objects on a ring;
	private List<GameObject> hazardBlockList = new List<GameObject>();	//list of only hazard block objects on a ring;
	private RingManager ringMgr;				//manager script from which speed and safe blocks are drawn;
	
	private void Start () // when ring is spawned;
	{
		ringMgr = GameObject.Find("RingManager").GetComponent<RingManager>();		//import Ring Manager script;
		f_speed = ringMgr.GetSpeed();												//set speed to speed value in Ring Manager;	
		Randomise();																//randomise the ring;
	}
	
	private void Update () // every frame;
	{
		f_speed = ringMgr.GetSpeed();														//constantly update speed value from Ring Manager;	
		transform.Translate(new Vector3(0, 0, -f_speed * Time.deltaTime));					//move ring forwards at given speed;
		
		// Respawn and pass checks run in the same frame; the ring is below z 2 before it is below
		// -5.5, so it is always reported before it is destroyed.
		if (transform.position.z < -5.5f)													//when ring leaves the camera view;
		{
			Instantiate(ringPrefab, new Vector3(0, 0, 24.5f), Quaternion.identity);			//instantiate new ring;
			Destroy(gameObject);															//and delete itself;
		}
		// The flag keeps the ring from being scored again in the frames between z 2 and its
		// removal.
		if (transform.position.z < 2f && b_hasPassed == false) 								//when ring passes the camera,
		{
			b_hasPassed = true; 															//set "b_hasPassed" to true; 
			// The position index from SnapRotate is used as a child index, so the children must be
			// in the same order as the rotation positions.
			int i_position = gameObject.GetComponent<SnapRotate>().GetPosition();							//find out block position as int;
			GameObject passedBlock = transform.GetChild(i_position).gameObject;				//find the block as a gameobject;
			if (passedBlock.activeSelf == false) 											//if the block is not active at passing,
			{
				// An inactive block at the player means a gap was lined up, which ends the run.
				ringMgr.RingPassed(-1);															//call RingPassed function using -1 to represent death;
			}
			else																				//else if the block is active,
			{
				// Passes 0, 1 or 2, which RingManager also uses as a sound index after adding one.
				ringMgr.RingPassed(passedBlock.GetComponent<BlockBonus>().GetBonus());			//find the state of bonus type on the block; 
			}
		}
	}
	
	/// <summary>
	/// Runs once at Start, so changes to chances or safe block counts affect only rings spawned
	/// later.
	/// </summary>
	private void Randomise() // at the start of a ring and when a ring is spawned, randomise the ring;
	{
		i_safeBlocks = ringMgr.GetSafeBlocks();													//decide number of safe blocks by importing value from Ring Manager;
		// Must not be more than the ring's children, and the safe block count must not exceed it,
		// or the loop below never ends.
		int i_rotateNumber = this.gameObject.GetComponent<SnapRotate>().i_rotateNumber;			//find out number of available block positions;
		fullBlockList.Clear();																	//clear all lists of blocks;
		safeBlockList.Clear();		
		bonusBlockList.Clear();		
		hazardBlockList.Clear();		
		
		for (int i = 0; i < i_rotateNumber; i++)												//for each possible block position;
		{
			fullBlockList.Add(this.transform.GetChild(i).gameObject); 							//add all block objects to "fullBlockList" list;
			this.transform.GetChild(i).gameObject.SetActive(false);								//and set them to inactive;
		}
		
		// Unlike the menu ring, no position is forced on, so the block facing the player may start
		// inactive.
		while (safeBlockList.Count < i_safeBlocks)												//until number of safe blocks matches expected randomised number,
		{
			int i_position = Random.Range(0, fullBlockList.Count);								//pick a random position on the ring from fullBlockList,
			GameObject tempBlock = fullBlockList[i_position];									//store that block in a temporary object,
			tempBlock.SetActive(true);															//set that object to be active,
			safeBlockList.Add(tempBlock);														//add that object to "safeBlockList" list,
			fullBlockList.Remove(tempBlock);													//and remove it from "fullBlockList" list;
		}																						//repeat this process until correct number of safe blocks are generated;
		
		
		// Bonus and hazard are rolled separately from the safe blocks, so a ring can hold both.
		float randBonus = Random.Range(0f, 1f);													//get random number between 0 and 1,
		if (randBonus < ringMgr.GetBonusChance())											//if that number is less than the current bonus chance;
		{
			// Chosen from safe blocks only and then removed from that list, so one block never
			// becomes both bonus and hazard.
			int i_position = Random.Range(0, safeBlockList.Count);								//pick a random safe block position,
			GameObject tempBlock = safeBlockList[i_position];									//store that block in a temporary object,
			tempBlock.GetComponent<BlockBonus>().SetBonus(1);											//set that block as bonus;
			safeBlockList.Remove(tempBlock);													//remove that object from "safeBlockList" list,
			bonusBlockList.Add(tempBlock);														//and add that object to"bonusBlockList" list;
		}

		float randHazard = Random.Range(0f, 1f);												//get random number between 0 and 1,
		if (randHazard < ringMgr.GetHazardChance())											//if that number is less than the current hazard chance;
		{
			// If the bonus took the only safe block the list is empty here and this index fails;
			// with at least two safe blocks it is always fine.
			int i_position = Random.Range(0, safeBlockList.Count);								//pick a random safe block position,
			GameObject tempBlock = safeBlockList[i_position];									//store that block in a temporary object,
			tempBlock.GetComponent<BlockBonus>().SetBonus(2);											//set that block as hazard;
			safeBlockList.Remove(tempBlock);													//remove that object from "safeBlockList" list,
			hazardBlockList.Add(tempBlock);														//and add that object to"hazardBlockList" list;
		}
	}
}
