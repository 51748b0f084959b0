using UnityEngine;

public class AnimationControl : MonoBehaviour {

	/// <summary>
	/// Plays the panel's entrance, as the menus do: Animator "throw" 1 brings a panel on screen.
	/// </summary>
	public void _animator()
	{
		GetComponent<Animator>().SetInteger("throw", 1);
	}
}
