/*
 * Turns a click or new touch into a shot. A ray from the camera is tested against layer 10 within
 * 5 units. The hit point is stored on the grid script and then "Shoot" is sent to the collider
 * that was hit. The mouse is checked before touches, and at most one shot is taken per frame.
 */
using UnityEngine;

public class ShootPosition : MonoBehaviour
{
    public ShootAtGrid gridScript;
    private RaycastHit hit;
    private Ray ray;
    private Camera cam;
    private int cnt;
    private LayerMask layerMask;

    void Start()
    {
        cam = Camera.main;
        // A mask with only bit 10 set, so only layer 10 is hit.
        layerMask = 1 << 10;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ray = cam.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 5, layerMask))
            {
                if (gridScript)
                {
                    gridScript.newPosition = hit.point;
                }
                hit.collider.SendMessage("Shoot");
                // Returning here stops a touch in the same frame from firing a second time.
                return;
            }
        }

        cnt = 0;
        while (cnt < Input.touchCount)
        {
            Touch t = Input.GetTouch(cnt);
            if (t.phase == TouchPhase.Began)
            {
                ray = cam.ScreenPointToRay(Input.GetTouch(cnt).position);
                if (Physics.Raycast(ray, out hit, 5, layerMask))
                {
                    if (gridScript)
                    {
                        gridScript.newPosition = hit.point;
                    }
                    hit.collider.SendMessage("Shoot");
                    return;
                }
            }
            cnt++;
        }
    }
}
