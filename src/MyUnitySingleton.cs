/*
 * Keeps the first instance of this object alive across scene loads. Any later copy, such as one in
 * a reloaded scene, destroys itself in Awake. The static instance therefore always points at the
 * surviving object.
 */
using UnityEngine;

public class MyUnitySingleton : MonoBehaviour
{
    private static MyUnitySingleton instance;

    public static MyUnitySingleton Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }
}
