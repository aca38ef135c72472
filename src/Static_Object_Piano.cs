/*
 * Resets a piano for edit mode by turning every key sprite back to white and hiding the particle
 * object at the same index. m_PianoParticleList therefore needs at least as many entries as
 * m_PianoList.
 */
using System.Collections.Generic;
using UnityEngine;

public class Static_Object_Piano : MonoBehaviour
{
    public List<SpriteRenderer> m_PianoList = new List<SpriteRenderer>();
    public List<GameObject> m_PianoParticleList = new List<GameObject>();

    private void OnDestroy()
    {
        m_PianoList.Clear();
        m_PianoList = null;
        m_PianoParticleList.Clear();
        m_PianoParticleList = null;
    }

    public void Reset()
    {
        for (int i = 0; i < m_PianoList.Count; i++)
        {
            m_PianoList[i].color = Color.white;
            m_PianoParticleList[i].SetActive(false);
        }
    }
}
