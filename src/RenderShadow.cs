/// <summary>
/// Drawing hook of a blob-shadow camera: RenderShadowBehaviour forwards the camera's OnPostRender
/// here. Nothing in the game creates one, and no extra drawing is done after the render.
/// </summary>
public class RenderShadow
{
    public void OnPostRender()
    {
    }
}
