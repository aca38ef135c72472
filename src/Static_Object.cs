/*
 * Switches one placed level object between play and edit modes, choosing the behaviour by the
 * GameObject's tag. Circle, piano, teleport and gravity-switch objects hand the work to a
 * companion component. Every other object toggles its listed Rigidbody2Ds between dynamic and
 * kinematic and, when play stops, returns to its start pose. Tags are tested in order, so a
 * Tag_Switch object falls through to the final generic branch.
 */
using System.Collections.Generic;
using UnityEngine;

public class Static_Object : MonoBehaviour
{
    public List<Rigidbody2D> m_Rigidbody2DList = new List<Rigidbody2D>();
    public List<BoxCollider2D> m_Collider2DList = new List<BoxCollider2D>();

    private void OnDestroy()
    {
        m_Rigidbody2DList.Clear();
        m_Rigidbody2DList = null;
        m_Collider2DList.Clear();
        m_Collider2DList = null;
    }

    public void Set_Play_Rigidbody(bool _isPlay)
    {
        // Speed areas turn their colliders off while playing and back on when play stops.
        if (gameObject.CompareTag("Tag_SpeedArea"))
        {
            if (_isPlay)
            {
                for (int i = 0; i < m_Collider2DList.Count; i++)
                {
                    m_Collider2DList[i].enabled = false;
                }
            }
            else
            {
                for (int i = 0; i < m_Collider2DList.Count; i++)
                {
                    m_Collider2DList[i].enabled = true;
                }
            }
        }
        else if (gameObject.CompareTag("Tag_Circle"))
        {
            GetComponent<Static_Object_Circle>().Play_Set_Collider(_isPlay);
        }
        else if (gameObject.CompareTag("Tag_Piano"))
        {
            if (_isPlay == false)
            {
                GetComponent<Static_Object_Piano>().Reset();
            }
        }
        else if (gameObject.CompareTag("Tag_Teleport"))
        {
            if (_isPlay == false)
            {
                // Teleport objects look up their component on the first listed body, so they need
                // at least one entry. The gravity switch uses the first collider entry in the same
                // way.
                m_Rigidbody2DList[0].GetComponent<Static_Object_Teleport>().Reset();
            }
        }
        else if (gameObject.CompareTag("Tag_GravitySwitch"))
        {
            if (_isPlay)
            {
                m_Collider2DList[0].GetComponent<Static_Object_GravitySwitch>().On();
            }
            else
            {
                m_Collider2DList[0].GetComponent<Static_Object_GravitySwitch>().Reset();
            }
        }
        else
        {
            if (_isPlay)
            {
                // Entering play hands every listed body to the physics engine. A switch object
                // also arms its switch through On.
                for (int i = 0; i < m_Rigidbody2DList.Count; i++)
                {
                    m_Rigidbody2DList[i].bodyType = RigidbodyType2D.Dynamic;
                    m_Rigidbody2DList[i].simulated = true;
                }

                if (gameObject.CompareTag("Tag_Switch"))
                {
                    GetComponent<Static_Object_Switch_Object>().m_Static_Object_Switch.On();
                }
            }
            else
            {
                for (int i = 0; i < m_Rigidbody2DList.Count; i++)
                {
                    // Bodies go back to kinematic with velocities cleared, because a kinematic
                    // Rigidbody2D still moves by any velocity it holds.
                    m_Rigidbody2DList[i].bodyType = RigidbodyType2D.Kinematic;
                    m_Rigidbody2DList[i].simulated = true;
                    m_Rigidbody2DList[i].velocity = Vector2.zero;
                    m_Rigidbody2DList[i].angularVelocity = 0f;
                }

                if (gameObject.CompareTag("Tag_Domino"))
                {
                    GetComponent<Static_Object_Domino>().Reset();
                }
                else if (gameObject.CompareTag("Tag_Marble"))
                {
                    GetComponent<Static_Object_Marble>().Reset();
                }
                else if(m_Rigidbody2DList.Count > 0)
                {
                    m_Rigidbody2DList[0].transform.localPosition = Vector3.zero;
                    m_Rigidbody2DList[0].transform.localEulerAngles = Vector3.zero;

                    if (gameObject.CompareTag("Tag_Switch"))
                    {
                        GetComponent<Static_Object_Switch_Object>().Set_OnSwitch(false);
                        GetComponent<Static_Object_Switch_Object>().m_Static_Object_Switch.Reset();
                    }
                }
            }
        }
    }


}
