/*
 * While the left mouse button is held, raycasts from the main camera and remembers the last object
 * hit. It then shows the mouse's offset from that object in Label.
 */
using UnityEngine;

public class TestValue : MonoBehaviour {

    UIButton Btn_add;
    UIButton Btn_minus;

    UILabel Label;

    Vector2 targetPosition;//初始位置
    Vector2 mousePosition;
    // Use this for initialization

    void Start () {
        FindObj();
    }

    void FindObj()
    {
        Btn_add = transform.Find("Btn_add").GetComponent<UIButton>();
        Btn_minus = transform.Find("Btn_minus").GetComponent<UIButton>();
        Label = transform.Find("Label").GetComponent<UILabel>();
    }
    /// <summary>
    /// Keeps the last hit, so the label still updates against it when the ray misses.
    /// </summary>
    GameObject current ;
    GameObject tempCurrent ;
    Vector3 tempPos = new Vector3();
    // Update is called once per frame
    void Update () {
        if (Input.GetMouseButton(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                current = hit.collider.gameObject;
            }
            if (current != null)
            {
                Label.text = MouseOffset(current)+"";
            }
        }
	}

    float MouseOffset(GameObject go)
    {
        Vector3 newPos = Camera.main.ScreenToWorldPoint(Input.mousePosition)-go.transform.position;
        float finallyPos = 0;
        if (newPos.x != 0)
        {
            finallyPos+=newPos.x;
        }
        if (newPos.y != 0)
        {
            finallyPos += newPos.y;
        }
        // Sums the x and y offsets and rounds to two decimals by formatting and reparsing, e.g.
        // 1.234 + (-0.5) = 0.734 gives 0.73.
        return float.Parse(finallyPos.ToString("F2"));
    }
}
