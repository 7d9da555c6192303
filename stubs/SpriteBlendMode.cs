// Stand-in for XNA 3.1's SpriteBlendMode and SpriteBatch.Begin(SpriteBlendMode), which MonoGame lacks:
// the blend mode maps onto MonoGame's BlendState.
namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// XNA 3.1's sprite blending modes.
    /// </summary>
    public enum SpriteBlendMode
    {
        None,
        AlphaBlend,
        Additive
    }

    /// <summary>
    /// SpriteBatch.Begin as XNA 3.1 called it.
    /// </summary>
    public static class SpriteBlendModeExtensions
    {
        /// <summary>
        /// Begins a sprite batch with the XNA 3.1 blend mode.
        /// </summary>
        public static void Begin(this SpriteBatch spriteBatch, SpriteBlendMode blendMode)
        {
            BlendState state = blendMode == SpriteBlendMode.None ? BlendState.Opaque
                : blendMode == SpriteBlendMode.Additive ? BlendState.Additive : BlendState.AlphaBlend;
            spriteBatch.Begin(SpriteSortMode.Deferred, state);
        }
    }
}
