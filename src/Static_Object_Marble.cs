/*
 * A level marble that can be reset to its starting pose, frozen during gravity flips, and
 * teleported with a shrink-move-grow animation. It plays collision sounds while the game is in
 * play. Start caches the transform, starting pose and Rigidbody2D, so the other methods rely on it
 * having run. TeleportLoop turns collider and physics off at its start and back on only at its
 * end. Reset stops it by name, and GravityStop leaves physics off while it runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Static_Object_Marble : MonoBehaviour
{
    Vector3 m_InitPos;
    Vector3 m_InitScale;

    float m_Goal_Move_Speed = 0.07f;
    float m_Goal_Scale_Speed = 0.02f;

    Vector3 m_Teleport_StartPos = Vector3.zero;
    Vector3 m_Teleport_EndPos = Vector3.zero;

    Transform m_Transform = null;
    Transform m_Teleport_EndTF = null;

    Rigidbody2D m_Rigidbody2D = null;

    private void OnDestroy()
    {
        StopAllCoroutines();

        m_Transform = null;
        m_Teleport_EndTF = null;
        m_Rigidbody2D = null;
    }

    private void Start()
    {
        m_Transform = transform;
        m_InitPos = m_Transform.localPosition;
        m_InitScale = m_Transform.localScale;

        m_Rigidbody2D = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Also ends a teleport under way, so it cannot move the marble or turn physics back on.
    /// </summary>
    public void Reset()
    {
        // Stopping first keeps a pending step from overwriting the pose set below. The collider is
        // turned back on because a stopped teleport never reaches its own re-enable.
        StopCoroutine("TeleportLoop");
        GetComponent<CircleCollider2D>().enabled = true;

        transform.localPosition = m_InitPos;
        transform.localEulerAngles = Vector3.zero;
        transform.localScale = m_InitScale;
    }

    public void Teleport(Vector3 _TargetStartPos, Transform _TargetEndTF)
    {
        m_Teleport_StartPos = _TargetStartPos;
        // The end point is read once here, in world space. The start point is later compared with
        // localPosition.
        m_Teleport_EndPos = _TargetEndTF.position;

        m_Teleport_EndTF = _TargetEndTF;

        StartCoroutine("TeleportLoop");
    }

    IEnumerator TeleportLoop()
    {
        GetComponent<CircleCollider2D>().enabled = false;
        m_Rigidbody2D.bodyType = RigidbodyType2D.Kinematic;
        m_Rigidbody2D.simulated = false;

        while (true)
        {
            // Each step waits at least 0.01 s, which in practice means about one step per frame.
            yield return new WaitForSeconds(0.01f);

            // Phase one pulls the marble 7% of the remaining way toward the entry point and
            // shrinks scale by 0.07 per step. From a scale of 1.357547, x is about 0.028 after 19
            // steps and goes negative on the 20th, where it is clamped to zero.
            Vector3 _MovePos = m_Transform.localPosition - m_Teleport_StartPos;
            m_Transform.localPosition -= new Vector3(_MovePos.x * m_Goal_Move_Speed, _MovePos.y * m_Goal_Move_Speed, 0f);
            m_Transform.localScale -= new Vector3(Vector3.one.x * m_Goal_Move_Speed, Vector3.one.y * m_Goal_Move_Speed, 0);

            if(m_Transform.localScale.x < 0)
            {
                m_Transform.localScale = new Vector3(0f, 0f, 1f);
                break;
            }
        }

        Vector3 _ModelPos = m_Transform.position;
        float _distance = 0f;
        float _distanceSpeed = 0.03f;

        while (true)
        {
            yield return new WaitForSeconds(0.01f);

            // Phase two lerps in world space from where shrinking ended to the exit, at 0.03 per
            // step. It reaches 1 on the 34th step (1.02, clamped), while z stays at its starting
            // value.
            _distance += _distanceSpeed;
            if(_distance > 1)
            {
                _distance = 1;
            }

            m_Transform.position = Vector3.Lerp(_ModelPos, m_Teleport_EndPos, _distance);
            m_Transform.position = new Vector3(m_Transform.position.x, m_Transform.position.y, _ModelPos.z);

            if (_distance >= 1)
            {
                break;
            }
        }
        m_Transform.position = m_Teleport_EndPos;
        m_Transform.position = new Vector3(m_Transform.position.x, m_Transform.position.y, _ModelPos.z);

        // Tells the exit teleporter the marble has arrived before the marble regrows.
        m_Teleport_EndTF.GetComponent<Static_Object_Teleport>().Set_Close_TeleportLoop();

        while (true)
        {
            yield return new WaitForSeconds(0.01f);
            
            // Phase three grows scale by 0.05 per step (0.02 × 2.5) from 0 and clamps at 1.357547
            // on the 28th step, then restores the collider and physics.
            m_Transform.localScale += new Vector3(Vector3.one.x * (m_Goal_Scale_Speed * 2.5f), Vector3.one.y * (m_Goal_Scale_Speed * 2.5f), 0f);

            if (m_Transform.localScale.x >= 1.357547f)
            {
                m_Transform.localScale = new Vector3(1.357547f, 1.357547f, 1f);
                break;
            }
        }

        GetComponent<CircleCollider2D>().enabled = true;
        m_Rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
        m_Rigidbody2D.simulated = true;
    }

    /// <summary>
    /// Freezing makes the body kinematic and unsimulated; unfreezing returns it to dynamic, except
    /// mid-teleport (collider off), where TeleportLoop turns physics back on at its end.
    /// </summary>
    public void GravityStop(bool _isOn)
    {
        if(_isOn)
        {
            m_Rigidbody2D.bodyType = RigidbodyType2D.Kinematic;
            m_Rigidbody2D.simulated = false;
        }
        else if (GetComponent<CircleCollider2D>().enabled)
        {
            m_Rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
            m_Rigidbody2D.simulated = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D _target)
    {
        // Sounds play only while the game is in play, and targets are matched by exact object
        // name. Trigger contacts give the collision effect, or the speed-area effect for
        // SpeedArea.
        if(COMMON.Common.Shared.m_isPlay)
        {
            if (_target.name.Equals("Normal") || _target.name.Equals("TriggerCollider") || _target.name.Equals("Pipe") || _target.name.Equals("Button"))
            {
                SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_InGame_Collision);
            }
            else if (_target.name.Equals("SpeedArea"))
            {
                SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_SpeedArea);
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D _target)
    {
        string _name = _target.gameObject.name;
        if (COMMON.Common.Shared.m_isPlay)
        {
            if (_name.Equals("EdgeCollider") || _name.Equals("Pipe") || _name.Equals("Collider") || _name.Equals("L_Curve"))
            {
                SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_InGame_Collision);
            }
        }
    }
}
