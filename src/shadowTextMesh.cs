/*
 * Keeps this object's TextMesh text equal to its parent's TextMesh text. The text is copied each
 * frame, but only while this object's renderer is visible.
 */
using UnityEngine;

[System.Serializable]
public class shadowTextMesh : MonoBehaviour
{
	private TextMesh mText;
	private TextMesh mTextParent;
	private Renderer mRender;

	public virtual void Start()
	{
		mText = (TextMesh)GetComponent(typeof(TextMesh));
		mTextParent = (TextMesh)transform.parent.GetComponent(typeof(TextMesh));
		mRender = (Renderer)GetComponent(typeof(Renderer));
	}

	public virtual void Update()
	{
		if (mRender.isVisible)
		{
			mText.text = mTextParent.text;
		}
	}
}
