// Stand-in for Unity's 2D physics (not the engine itself): bodies move by their velocity under
// gravity, colliders are boxes that only report overlaps (Engine.StepPhysics); no collision response.
namespace UnityEngine {

  public class Rigidbody2D : Component {
    public static readonly Vector2 gravity = new Vector2(0f, -9.81f);
    public Vector2 velocity;
    public float gravityScale = 1f;
    public float angularVelocity;
    public bool fixedAngle;

    public void AddForce(Vector2 force) { velocity += force; }
    public void AddTorque(float torque) { angularVelocity += torque; }

    internal void Step(float dt) {
      velocity += gravity * gravityScale * dt;
      transform.position += (Vector3)(velocity * dt);
      if (!fixedAngle) {
        Vector3 angles = transform.eulerAngles;
        angles.z += angularVelocity * dt;
        transform.eulerAngles = angles;
      }
    }
  }

  public class Collider2D : Behaviour {
    public bool isTrigger;

    /// <summary>Every collider is a box around the object's position, one unit wide unless sized.</summary>
    internal bool Overlaps(Collider2D other) {
      Vector2 size = Size() + other.Size();
      Vector3 d = transform.position - other.transform.position;
      return Mathf.Abs(d.x) * 2 < size.x && Mathf.Abs(d.y) * 2 < size.y;
    }

    Vector2 Size() {
      BoxCollider2D box = this as BoxCollider2D;
      return box == null ? new Vector2(1f, 1f) : box.size;
    }
  }

  public class BoxCollider2D : Collider2D {
    public Vector2 size = new Vector2(1f, 1f);
  }

  public class PolygonCollider2D : Collider2D { }

  public class Collision2D {
    public readonly Collider2D collider;
    public Collision2D(Collider2D collider) { this.collider = collider; }
  }
}
