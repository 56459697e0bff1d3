/*
 * Counts the breakable blocks in the current layout and ends the level when none are left. Reset
 * counts every non-concrete BlockControl under the layout, and each BlockDestroyed takes one off,
 * calling PlayingWithLastBlockOnBoard when exactly one remains. Update then finishes the level and
 * starts the next once the count is zero or below during running main gameplay.
 */
using UnityEngine;

/// <summary>
/// Counts the blocks left on the level and ends the level when none is left.
/// </summary>
public class LevelControl : MonoBehaviour
{
	private int m_blocksLeft = 0;
	
	public void Reset()
	{
		m_blocksLeft = 0;
		
		foreach (BlockControl l_block in GameplayManagerScript.mInstance.m_currentLevelLayout.GetComponentsInChildren<BlockControl>())
		{
			if (l_block.GetBlockType() != BlockControl.blockTypesEnum.BLOCK_TYPE_CONCRETE)
			{
				m_blocksLeft++;
			}
		}
	}
	
	public void BlockDestroyed()
	{
		m_blocksLeft--;
		
		if (m_blocksLeft == 1)
		{
			GameplayManagerScript.mInstance.PlayingWithLastBlockOnBoard();
		}
	}
	
	void Update()
	{
		if (m_blocksLeft <= 0 && 
			GameplaySubstatesManager.GetCurrentGameplaySubstate() == GameplaySubstatesManager.gameplaySubstatesEnum.GAMEPLAY_SUBSTATE_MAIN_GAMEPLAY && 
			!GameplayManagerScript.mInstance.IsGameplayStopped())
		{
			GameplayManagerScript.mInstance.LevelFinished();
			GameplayManagerScript.mInstance.StartGame();
		}
	}
}
