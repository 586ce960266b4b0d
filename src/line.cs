using UnityEngine;

public class line : MonoBehaviour {
    public RectTransform imageRectTransform; // Article rectTransform
	public GameObject parent;

    [SerializeField]
    private Vector2[] m_points;

    public Vector2[] Points {
        get {
            return m_points;
        }
        set {
            // Assigning the same array reference again does nothing.
            if (m_points == value) {
                return;
            }
            m_points = value;
        }
    }

    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void moveLine(Vector3 pointA, Vector3 pointB){
        float lineWidth = 100f;

        // difference between vectors of point B and A 
        // based off of parameters, this will produce
        // the locaiton of the lines
        Vector3 differenceVector = pointB - pointA;
		
        RectTransform newLine = Instantiate(imageRectTransform);
		// Passing false keeps the template's local layout values, so the copy is positioned in the
		// parent's space.
		newLine.transform.SetParent(this.parent.transform, false);

        // Sets lines width and length
        newLine.sizeDelta = new Vector2(differenceVector.magnitude*50, lineWidth);
        // Pivot at the left edge, vertically centred, so the line grows from pointA toward pointB
        // and rotating spins it about pointA.
        newLine.pivot = new Vector2(0, 0.5f);
        newLine.position = pointA;

        // atan2 computes inverse tangent of y / x while also checking 
        // quadrant for resulting angle
		float angle = Mathf.Atan2(differenceVector.y, differenceVector.x) * Mathf.Rad2Deg;
        // Rotating about Z only keeps the line flat in the canvas plane.
        newLine.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }
}
