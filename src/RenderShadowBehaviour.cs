/*
 * Relays Unity's camera post-render callback to whichever RenderShadow was last passed to
 * SetRenderShadow.
 */
using UnityEngine;

public class RenderShadowBehaviour : MonoBehaviour
{
	RenderShadow mRenderShadow;
	
	public void SetRenderShadow(RenderShadow rs)
	{
		mRenderShadow = rs;
	}
	
	public void OnPostRender()
	{
		// Nothing is forwarded until SetRenderShadow assigns a non-null target.
		if(mRenderShadow == null)
		{
			return;
		}
		mRenderShadow.OnPostRender();
	}
}
