namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// A control that plays its animation once it is placed on screen and resets it when removed.
    /// </summary>
    public abstract class AnimatedControl : Control
    {
        protected abstract void PlayAnimation();

        protected abstract void ResetAnimation();

        protected override void OnParentSet()
        {
            base.OnParentSet();

            if (Parent != null)
            {
                PlayAnimation();
            }
            else
            {
                ResetAnimation();
            }
        }
    }
}
