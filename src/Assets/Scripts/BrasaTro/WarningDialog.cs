/*
 * Hides its object five seconds after it starts, without destroying it.
 */
using UnityEngine;

public class WarningDialog : MonoBehaviour
{
    void Start()
    {
        Invoke("KillDialog", 5.0f);
    }

    void KillDialog()
    {
        gameObject.SetActive(false);
    }
}
