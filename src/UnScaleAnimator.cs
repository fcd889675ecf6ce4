/*
 * Keeps the attached Animator on unscaled time, so it plays while timeScale is zero.
 */
using UnityEngine;

public class UnScaleAnimator : MonoBehaviour
{
	private Animator _animator;

	private void Start()
	{
		this._animator = GetComponent<Animator>();
	}

	public void Update()
	{
		this._animator.updateMode = AnimatorUpdateMode.UnscaledTime;
	}
}
