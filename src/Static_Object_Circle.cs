/*
 * Keeps a circle's collider on only outside play mode. Whenever the collider is on, at start or on
 * returning from play, it asks SoundManager for the looping circle effect, which plays at most
 * once however many circles ask.
 */
using UnityEngine;

public class Static_Object_Circle : MonoBehaviour
{
    public CircleCollider2D m_CircleCollider2D;

    private void OnDestroy()
    {
        m_CircleCollider2D = null;
    }

    void Start()
    {
        if(m_CircleCollider2D.enabled == true)
        {
            SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_Circle);
        }
    }

    public void Play_Set_Collider(bool _isPlay)
    {
        m_CircleCollider2D.enabled = !_isPlay;

        if(m_CircleCollider2D.enabled == true)
        {
            SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_Circle);
        }
    }
}
