/*
 * Scrolls an announcement label to the left at m_speed units per second, starting when the
 * UIpanelLoad start broadcast arrives. Once the label passes -Screen.width, it hides the backing,
 * snaps the label back to the position recorded at start, and starts scrolling again after
 * m_waitTime seconds.
 */
using UnityEngine;

public class UI_Announcement : MonoBehaviour
{
    public GameObject m_back;
    public UILabel m_text;
    public float m_speed;
    public float m_waitTime;
    private bool m_haveReSet;
    private Vector3 m_iniVector;

    void Awake()
    {
        UIpanelLoad.m_broadcastStart += Start_Game;
    }

    void OnDestroy()
    {
        UIpanelLoad.m_broadcastStart -= Start_Game;
    }

    private void Start_Game()
    {
        m_haveReSet = true;
        // The position is recorded only here, and every loop returns the label to it.
        m_iniVector = m_text.transform.localPosition;
        m_back.SetActive(true);
    }

    void Update()
    {
        if (m_haveReSet)
        {
            m_text.transform.Translate(Vector3.left * Time.deltaTime * m_speed);
        }
        // This test runs every frame. Because the label is reset to m_iniVector straight away, the
        // test does not fire again, so ReSet is scheduled only once per pass.
        if (m_text.transform.localPosition.x < -Screen.width)
        {
            m_back.SetActive(false);
            m_haveReSet = false;
            m_text.transform.localPosition = m_iniVector;
            Invoke("ReSet", m_waitTime);
        }
    }

    private void ReSet()
    {
        CancelInvoke("ReSet");
        m_haveReSet = true;
        m_back.SetActive(true);
    }
}
