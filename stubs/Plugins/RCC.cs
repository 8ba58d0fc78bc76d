// Stand-in for Realistic Car Controller (an Asset Store plug-in that drives the vehicles, not rebuilt
// here): only the members the game's scripts call.
using UnityEngine;

public class RCC_Settings
{
    public enum BehaviorType { SemiArcade, Drift }

    static RCC_Settings instance;
    public static RCC_Settings Instance => instance ?? (instance = new RCC_Settings());

    BehaviorType behavior;
    public BehaviorType behaviorType
    {
        get => behavior;
        set { behavior = value; Debug.Log("RCC behaviour " + value); }
    }
}

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, TOP, CINEMATIC }

    public CameraMode cameraMode;
    public GameObject playerCar;

    /// <summary>The next mode.</summary>
    public void ChangeCamera() => ChangeCamera((CameraMode)(((int)cameraMode + 1) % 3));

    public void ChangeCamera(CameraMode mode)
    {
        cameraMode = mode;
        Debug.Log("RCC camera " + mode);
    }

    public void SetPlayerCar(GameObject car) => playerCar = car;
}

public class RCC_CarControllerV3 : MonoBehaviour { }

public class RCC_DashboardInputs : MonoBehaviour
{
    public RCC_CarControllerV3 carController;
}

public class RCC_CharacterController : MonoBehaviour
{
    public GameObject[] riders;
    public int riderVal;

    /// <summary>Shows rider riderVal, hides the others.</summary>
    public void ActivateRider()
    {
        for (int i = 0; i < riders.Length; i++) riders[i].SetActive(i == riderVal);
    }
}
