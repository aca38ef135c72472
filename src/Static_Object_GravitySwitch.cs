/*
 * A switch that, when touched during play, inverts 2D gravity, mirrors the level's Die_Line, shows
 * a particle effect and briefly freezes the player and other marbles. Static_Object calls On when
 * play starts to arm the trigger. It calls Reset when play stops to restore gravity, the die line
 * and the raised switch. The switch fires once per arming because it turns off its own trigger
 * collider. It shares state with other code through Physics2D.gravity and
 * COMMON.Common.Shared.m_isGravityEffect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Static_Object_GravitySwitch : MonoBehaviour
{
    public GameObject m_Collider;
    public ParticleSystem m_GravityEffect;

    /// <summary>
    /// Gravity as it was at Start. Reset restores it, and the flip keeps its x component.
    /// </summary>
    private Vector2 m_Gravity = Vector2.zero;
    private Transform m_DieLine = null;
    private Vector3 m_DieLinePos = Vector3.zero;

    private BoxCollider2D m_BoxCollider2D = null;

    private void OnDestroy()
    {
        StopAllCoroutines();

        m_Collider = null;
        m_GravityEffect = null;
        m_DieLine = null;
        m_BoxCollider2D = null;
    }

    void Start()
    {
        m_Gravity = Physics2D.gravity;
        m_DieLine = GameObject.Find("Die_Line").transform;
        m_DieLinePos = m_DieLine.localPosition;

        m_BoxCollider2D = GetComponent<BoxCollider2D>();
    }

    private void OnTriggerEnter2D(Collider2D _target)
    {
        if(m_BoxCollider2D.enabled == true)
        {
            transform.localPosition = new Vector3(0f, 0.058f, 0.1f);
            // Flips the current y, not the saved one. Gravity of (0, -9.81) becomes (0, 9.81), and
            // a second flip restores it.
            Physics2D.gravity = new Vector2(m_Gravity.x, -Physics2D.gravity.y);
            m_BoxCollider2D.enabled = false;
            // The die line is mirrored the same way, about y = 0 in its parent's space.
            m_DieLine.localPosition = new Vector3(m_DieLinePos.x, -m_DieLine.localPosition.y, m_DieLinePos.z);
            m_GravityEffect.gameObject.SetActive(true);

            // With upward gravity the effect sits low at y = -3 with negative particle gravity.
            // With downward gravity it sits at y = 3 with positive particle gravity. In both cases
            // it is placed at the camera's x.
            if (Physics2D.gravity.y > 0)
            {
                Vector3 _pos = m_GravityEffect.transform.position;
                m_GravityEffect.transform.position = new Vector3(Camera.main.transform.position.x, -3f, _pos.z);
                m_GravityEffect.transform.eulerAngles = new Vector3(-90f, 0f, 0f);
                ParticleSystem.MainModule _main = m_GravityEffect.main;
                _main.startRotationMultiplier = Mathf.PI;
                _main.gravityModifier = -3f;
            }
            else
            {
                Vector3 _pos = m_GravityEffect.transform.position;
                m_GravityEffect.transform.position = new Vector3(Camera.main.transform.position.x, 3f, _pos.z);
                m_GravityEffect.transform.eulerAngles = new Vector3(-90f, 0f, 0f);
                ParticleSystem.MainModule _main = m_GravityEffect.main;
                _main.startRotationMultiplier = 0;
                _main.gravityModifier = 3f;
            }

            GameObject[] starList = GameObject.FindGameObjectsWithTag("Tag_Star");

            for (int i = 0; i < starList.Length; i++)
            {
                starList[i].GetComponent<Object_Star>().GravityRotation();
            }
            COMMON.Common.Shared.m_isGravityEffect = true;
            SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_Gravity);
            // Started by name so that Reset can stop it with StopCoroutine("EffectEnd").
            StartCoroutine("EffectEnd");
        }
    }

    /// <summary>
    /// After 0.05 s, freezes the player and every Tag_Marble object for one second, then releases
    /// them and clears the shared effect flag.
    /// </summary>
    IEnumerator EffectEnd()
    {
        yield return new WaitForSeconds(0.05f);
        Model_Marble _playerMarble = GameObject.FindWithTag("Player").GetComponent<Model_Marble>();
        _playerMarble.GravityStop(true);

        GameObject[] _marbleList = GameObject.FindGameObjectsWithTag("Tag_Marble");

        for (int i = 0; i < _marbleList.Length; i++)
        {
            _marbleList[i].GetComponent<Static_Object_Marble>().GravityStop(true);
        }

        yield return new WaitForSeconds(1);
        _playerMarble.GravityStop(false);
        for (int i = 0; i < _marbleList.Length; i++)
        {
            _marbleList[i].GetComponent<Static_Object_Marble>().GravityStop(false);
        }

        COMMON.Common.Shared.m_isGravityEffect = false;
    }

    public void Reset()
    {
        COMMON.Common.Shared.m_isGravityEffect = false;
        StopCoroutine("EffectEnd");
        transform.localPosition = new Vector3(0f, 0.179f, 0.1f);
        // The trigger stays off until On arms it again at the next play start.
        m_BoxCollider2D.enabled = false;
        m_Collider.SetActive(true);
        Physics2D.gravity = new Vector2(m_Gravity.x, m_Gravity.y);
        m_DieLine.localPosition = m_DieLinePos;

        m_GravityEffect.gameObject.SetActive(false);
        GameObject.FindWithTag("Player").GetComponent<Model_Marble>().GravityStop(false);
    }

    public void On()
    {
        m_BoxCollider2D.enabled = true;
        m_Collider.SetActive(false);
    }
}
