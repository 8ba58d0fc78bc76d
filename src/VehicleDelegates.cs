/*
 * Provides a scene-wide hub of public delegate fields through which gameplay code can raise and
 * handle vehicle, customer, cut-scene, hit and destination-marker events, reached through a
 * singleton found on demand.
 */
using UnityEngine;

public class VehicleDelegates : MonoBehaviour
{
    static VehicleDelegates instance;
    public static VehicleDelegates Instance
    {
        get
        {
            // The first access searches the scene with FindObjectOfType and caches the result; if
            // none exists it returns null and searches again next time.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(VehicleDelegates)) as VehicleDelegates;
            }
            return instance;
        }
    }

    public delegate void SetVehicle();
    public delegate void VehicleSet(GameObject vehicleGO);
    public delegate void CutScene();
    public delegate void ShowCustomer();
    public delegate void HideCustomer();
    public delegate void InitOtherVehicle();
    public delegate void HitByCar();
    public delegate void DestionationDotVisible(bool flag);

    /// <summary>
    /// These are plain delegate fields, not events, so any caller can invoke or overwrite them;
    /// each is null until something assigns a handler.
    /// </summary>
    public SetVehicle SetTheVehicle;
    public VehicleSet VehicleHasSet;
    public CutScene PlayCutScene;
    public ShowCustomer ShowBikeCustomers;
    public HideCustomer HideBikeCustomers;
    public InitOtherVehicle InitiateOtherVehicle;
    public HitByCar CarHit;
    public DestionationDotVisible DestionationVisible;
}
