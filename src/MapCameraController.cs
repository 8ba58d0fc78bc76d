/*
 * Moves this object's camera between two layouts every frame. While the flag set by MapTouchStart
 * is on, it uses a fixed full-screen view. Otherwise it shows a small corner viewport that, once a
 * vehicle arrives through VehicleHasSet, follows that vehicle from above inside an X/Z rectangle.
 */
using UnityEngine;

public class MapCameraController : MonoBehaviour
{
    Transform target;
    bool hasTargetSet;

    public GameObject followDot;
    bool isZoom;
    bool touchOn;
    public float camSize = 150;
    public float minX = -937f;
    public float maxX = 27f, minZ = -152f, maxZ = 753f;

    void Start()
    {
        VehicleDelegates.Instance.VehicleHasSet += VehicleSet;
    }

    void LateUpdate()
    {
        if (touchOn == true)
        {
            isZoom = true;
            // The rect (0,0,1,1) fills the screen; isZoom set above skips the follow block, so
            // this fixed position stands.
            updateCameraParameters(-409f, 1017f, -40.4f, 930, 0, 0, 1, 1);
        }
        if (touchOn == false)
        {
            isZoom = false;
            // Normalized rect: starts 2.6% from left and 63% from bottom, 16% wide, 18% high; the
            // position is overwritten below once a target exists.
            updateCameraParameters(-1050, 1017f, -912, camSize, 0.026f, 0.63f, 0.16f, 0.18f);
        }

        if (hasTargetSet==true && !isZoom)
        {
            // Each axis is clamped on its own: a target at x 100 passes maxX 27, so the camera x
            // becomes 27.
            gameObject.transform.position = new Vector3(target.position.x, target.position.y + 350, target.position.z);
            if (transform.position.x > maxX)
                transform.position = new Vector3(maxX, transform.position.y, transform.position.z);
            if (transform.position.x < minX)
                transform.position = new Vector3(minX, transform.position.y, transform.position.z);
            if (transform.position.z > maxZ)
                transform.position = new Vector3(transform.position.x, transform.position.y, maxZ);
            if (transform.position.z < minZ)
                transform.position = new Vector3(transform.position.x, transform.position.y, minZ);
        }
    }

    public void MapTouchStart(bool flag)
    {
        touchOn=flag;
    }

    private void updateCameraParameters(float posX,float posY,float posZ,float orthSize,float rectX,float rectY,float rectWidth,float rectHeight)
    {
        gameObject.transform.position = new Vector3(posX, posY, posZ);
        // Requires a Camera component on this same GameObject.
        Camera cam = gameObject.GetComponent<Camera>();
        cam.orthographicSize = orthSize;
        cam.rect = new Rect(rectX, rectY, rectWidth, rectHeight);
    }

    void VehicleSet(GameObject vehicleGO)
    {
        target = vehicleGO.transform;
        hasTargetSet = true;
    }
}
