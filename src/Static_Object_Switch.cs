/*
 * A pressable switch. Static_Object calls On at play start to enable its trigger and hide
 * m_Collider. Any trigger contact then marks the linked switch object on and lowers the button,
 * and Reset raises it, turns off the trigger and shows m_Collider again.
 */
using UnityEngine;

public class Static_Object_Switch : MonoBehaviour
{
    public Static_Object_Switch_Object m_SwitchObject;
    public GameObject m_Collider;

    private void OnDestroy()
    {
        m_SwitchObject = null;
        m_Collider = null;
    }
    private void OnTriggerEnter2D(Collider2D _target)
    {
        m_SwitchObject.Set_OnSwitch(true);
        transform.localPosition = new Vector3(0f, 0.04f, 0.1f);
    }

    public void Reset()
    {
        transform.localPosition = new Vector3(0f, 0.13f, 0.1f);
        GetComponent<BoxCollider2D>().enabled = false;
        m_Collider.SetActive(true);
    }

    public void On()
    {
        GetComponent<BoxCollider2D>().enabled = true;
        m_Collider.SetActive(false);
    }
}
