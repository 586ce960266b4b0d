// Replacement for UILineRenderer of Unity UI Extensions: a UI graphic holding the points of a line (in its
// own space) and, from Graphic, its colour; nothing is drawn.
namespace UnityEngine.UI.Extensions
{
    public class UILineRenderer : MaskableGraphic
    {
        public Vector2[] Points = new Vector2[0];
    }
}
