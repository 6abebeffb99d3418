using UnityEngine;
using PathologicalGames;

/// <summary>
/// The gold bar of the map screens: shows the player's coins and marks each change.
/// </summary>
public class BarController : MonoBehaviour
{
	[SerializeField]
	private tk2dTextMesh tmesh_value;

	public void INI_BAR(int val)
	{
		RenderValue(val);
	}

	/// <summary>
	/// Shows the balance after adding val to oldVal with a short pulse of the number; a gain also
	/// sparks at effPos.
	/// </summary>
	public void ChangeGoldBarVal(int val, int oldVal, Vector3 effPos)
	{
		RenderValue(oldVal + val);

		Go.to(tmesh_value, 0.1f, new GoTweenConfig().vector3Prop("scale", new Vector3(0.9f, 0.9f, 0.9f), false).setEaseType(GoEaseType.SineInOut).setIterations(2, GoLoopType.PingPong));

		if (val > 0)
		{
			PoolManager.Pools["pool_fx"].Spawn("eff_sparkGold", effPos, Quaternion.identity);
		}
	}

	void RenderValue(int val)
	{
		tmesh_value.text = val.ToString();
		tmesh_value.maxChars = tmesh_value.text.Length;
	}
}
