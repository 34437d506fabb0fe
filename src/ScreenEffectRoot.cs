/// <summary>
/// Owns a camera prefab loaded at init and a list of screen effects keyed by pEffectId. It ticks
/// each effect every update and, on destroy, releases them all before destroying the camera.
/// Effects enter only through CreateScreenEffect, which first releases and drops any effect with
/// the same id, so the list holds at most one effect per id.
/// </summary>
public class ScreenEffectRoot : ObjectBase
{
	private const string SCREEN_EFFECT_CAMERA_PATH = "Prefabs/Camera/ScreenEffectCamera/ScreenEffectCamera";
	private ResGameObject mRoot;
	private System.Collections.Generic.List<ScreenEffect> mChildEffect = new System.Collections.Generic.List<ScreenEffect>();
	
	public ScreenEffectRoot()
	{
	}
	
	public ResGameObject pRoot
	{
		get
		{
		    return mRoot;
		}
	}
	
	protected override void OnInit()
	{
		base.OnInit();
		// A failed load leaves mRoot null and only logs an error; pRoot then returns null, and
		// OnDestroy skips destroying it.
		this.mRoot = ObjectLoader.LoadGameObject(SCREEN_EFFECT_CAMERA_PATH, true);
		if (this.mRoot == null)
		{
			Logger.Error("Missing prefab at Prefabs/Camera/ScreenEffectCamera/ScreenEffectCamera");
		}
	}
	
	protected override void OnUpdate(float deltaTime)
	{
		base.OnUpdate(deltaTime);
		for (int i = 0; i < this.mChildEffect.Count; i++)
		{
			this.mChildEffect[i].Update(deltaTime);
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		for (int i = 0; i < this.mChildEffect.Count; i++)
		{
			this.mChildEffect[i].Release();
		}
		this.mChildEffect.Clear();
		if (this.mRoot != null)
		{
			this.mRoot.Destroy();
		}
		this.mRoot = null;
	}
	
	public void RemoveEffect(uint id)
	{
		for (int i = 0; i < this.mChildEffect.Count; i++)
		{
			if (this.mChildEffect[i].pEffectId == id)
			{
				this.mChildEffect[i].Release();
				this.mChildEffect.RemoveAt(i);
				break;
			}
		}
	}
	
	public ScreenEffect GetEffect(uint id)
	{
		for (int i = 0; i < this.mChildEffect.Count; i++)
		{
			if (this.mChildEffect[i].pEffectId == id)
			{
				return this.mChildEffect[i];
			}
		}
		return null;
	}
	
	public void CreateScreenEffect(ScreenEffect se)
	{
		if (se != null)
		{
			for (int i = 0; i < this.mChildEffect.Count; i++)
			{
				if (this.mChildEffect[i].pEffectId == se.pEffectId)
				{
					this.mChildEffect[i].Release();
					this.mChildEffect.RemoveAt(i);
					break;
				}
			}
			// The replacement is created and parented to this root before being appended, so later
			// OnUpdate calls tick it after the older effects.
			se.CreateEffect();
			se.SetParent(this);
			this.mChildEffect.Add(se);
		}
	}
}
