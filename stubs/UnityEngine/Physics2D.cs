// Stand-in for Unity's 2D physics body: no simulation, MovePosition moves the object at once.
namespace UnityEngine
{
    public partial class Rigidbody2D : Component
    {
        public void MovePosition(Vector2 position)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }
    }
}
