// Engine stand-in: the members the BlackJack table adds (see Engine.cs).
namespace UnityEngine.UI
{
    public partial class Text
    {
        /// <summary>The largest size best-fit may use; kept, not drawn.</summary>
        public int resizeTextMaxSize = 40;
    }
}
