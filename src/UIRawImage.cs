using UnityEngine;
using UnityEngine.UI;

public class UIRawImage : UIElement
{
    #region Member Variables
	private RawImage _rawImage;
	#endregion

	#region Accessors
	/// <summary>
	/// Gets the raw image.
	/// </summary>
	/// <value>The raw image.</value>
	public RawImage rawImage { get { return _rawImage; } }
	#endregion

	#region Methods
	/// <summary>
	/// Caches the RawImage on this object. The setters below need OnCreate to have run and the
	/// component to exist.
	/// </summary>
	protected override void OnCreate()
	{
		base.OnCreate();
		// Gets RawImage component and sets it
		_rawImage = this.GetComponent<RawImage>();
	}

	/// <summary>
	/// Sets the color.
	/// </summary>
	/// <param name="color">Color.</param>
	public virtual void SetColor (Color color)
	{
		_rawImage.color = color;
	}
	
	/// <summary>
	/// Sets the texture.
	/// </summary>
	/// <param name="texture">Texture.</param>
	public virtual void SetTexture( Texture texture )
	{
		_rawImage.texture = texture;
	}
	
	/// <summary>
	/// Resets the size.
	/// </summary>
	public virtual void ResetSize()
	{
		// Sizes the rect to the current texture's pixels, so call this after SetTexture.
		_rawImage.SetNativeSize();
	}
	#endregion
}
