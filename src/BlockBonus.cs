using UnityEngine;

/// <summary>
/// Block on a ring whose material shows its bonus state; the state is set by the ring and read back
/// when the ring passes the player.
/// </summary>
public class BlockBonus : MonoBehaviour
{
	public Material baseMat; 												//base block material;
	public Material bonusMat;												//bonus block material;
	public Material hazardMat;												//hazard block material;
	private int i_blockBonus;												//bonus value of block: -1 is off, 0 is normal, 1 is bonus, 2 is hazard;
	
	private void Start ()
	{
	}

	/// <summary>
	/// Reapplies the material every frame, so a state of -1 or any value above 2 leaves whatever
	/// material was last set.
	/// </summary>
	private void Update () // swaps material on each block according to its state of bonus/none/hazard
	{
		if (i_blockBonus == 0)
		{
			renderer.material = baseMat;
		}
		else if (i_blockBonus == 1)
		{
			renderer.material = bonusMat;
		}		
		else if (i_blockBonus == 2)
		{
			renderer.material = hazardMat;
		}	
	}

	/// <summary>
	/// Sets the material at once as well as in Update, so the block shows the right look on the
	/// same frame it is assigned.
	/// </summary>
	public void SetBonus (int i_appliedBonus)													//sets block as bonus in ring script
	{
		i_blockBonus = i_appliedBonus;
		
		if (i_blockBonus == 0)
		{
			renderer.material = baseMat;
		}
		else if (i_blockBonus == 1)
		{
			renderer.material = bonusMat;
		}		
		else if (i_blockBonus == 2)
		{
			renderer.material = hazardMat;
		}	
	}
	
	public int GetBonus()																		//returns bonus type int
	{
		return i_blockBonus;
	}
}
