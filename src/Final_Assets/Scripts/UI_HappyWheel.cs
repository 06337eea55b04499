/*
 * Runs a prize wheel whose prize is chosen before the spin by a weighted roll. A start press spins
 * the wheel faster and faster, and StartWheel calls itself on a timer to switch to braking. At low
 * speed the wheel creeps until Check sees the pointer in the chosen slice, and then Over reveals
 * the prize button. itemGet grants the prize and shows the finish panel once total correct answers
 * reach 700, otherwise it returns to stage select. The rotation steps run as InvokeRepeating
 * callbacks named by string, so those method names are relied on.
 */
using UnityEngine;

public class Btn_StartWheel : MonoBehaviour
{
/// <summary>
/// This flag is cleared on the first press and reset only in OnEnable. Each showing of the button
/// therefore starts the spin once, and the braking call comes from the wheel's own timer.
/// </summary>
private bool m_Canpress = true;
    void OnEnable()
    {
        m_Canpress = true;
    }
    public void StartWheel()
    {
        if (UI_HappyWheel.Instance && m_Canpress)
        {
            m_Canpress = false;
            UI_HappyWheel.Instance.StartWheel();
        }
    }
}
public class Btn_WheelItemGet : MonoBehaviour
{
    public void ItemGet()
    {
        UI_HappyWheel.Instance.itemGet();
        Hero.Myhero.save();
    }
}
public class UI_HappyWheel : MonoBehaviour
{
    public static UI_HappyWheel Instance;
    public GameObject m_UIroot;
    public GameObject m_Wheel;
    private int speed;      //转动速度
    /// <summary>
    /// The top speed in degrees per tick. It also divides the acceleration and reduction times to
    /// give the tick interval, for example 1 / 50 = 0.02 s.
    /// </summary>
    public int m_MaxSpeed = 50;
    public float m_accelerateTime = 1;
    public float m_reductionTime = 1;
    public float m_beginstoptime = 3;
    private bool m_Ro;

    private int itemIndex;      //抽到物品的顺序
    public GameObject m_ArrowBtn;
    public GameObject m_GetBtn;

    private int m_range;
    public Transform m_lightsTransform;
    private UISprite[] m_lights;
    public Animator m_LightAnimator;
    public GameObject m_Effect;
    public GameObject m_goodEffect;
    private bool m_slow;

    public bool m_isShow { get; set; }
    private bool m_CheckStop { get; set; }
    void Awake()
    {
        speed = 0;
        m_CheckStop = false;
        Instance = this;
        m_lights = m_lightsTransform.GetComponentsInChildren<UISprite>();
        UIpanelLoad.m_broadcastStart += Start_Game;
    }
    void Start_Game() {
        SetShow(false);
    }
    void OnDestroy()
    { UIpanelLoad.m_broadcastStart -= Start_Game; }
    public void StartWheel()
    {
        // This branch runs on the timed second call after m_beginstoptime seconds. It stops
        // accelerating and starts braking ticks.
        if (m_Ro)
        {
            m_Ro = false;
            CancelInvoke("WheelRo");
            InvokeRepeating("WheelStop", 0.001f, m_reductionTime / m_MaxSpeed);
        }
        else
        {
            m_Ro = true;
            m_CheckStop = false;
            getItemIndex();
            CancelInvoke("WheelStop");
            GameSounds.Instance.PlaySound("SE_1044");
            InvokeRepeating("WheelRo", 0.001f, m_accelerateTime / m_MaxSpeed);
            Invoke("StartWheel", m_beginstoptime);
            UICamera.selectedObject = null;
        }
    }
    private void getItemIndex()
    {
        m_range = Random.Range(1, 100);
        // The weights come from the row for the current question type and the entry for the
        // current stage, both offset by one. They are stored as a list separated by '|'.
        string temp = WheelConfig.Instance.WheelConfigList[Hero.Myhero.m_TixingToStart + 1].m_items[Hero.Myhero.m_CurrentStage + 1];
        string[] arr = temp.Split('|');


        // The int overload of Random.Range excludes the upper bound, so the roll is 1 to 99. The
        // loop subtracts weights until one covers what is left: with weights 10|20|70 and a roll
        // of 25, 25 - 10 = 15, then 15 - 20 <= 0, so itemIndex = 2. If no weight covers the roll,
        // itemIndex keeps its old value, and an entry that fails to parse counts as 0.
        for (int i = 0; i < arr.Length; i++)
        {
            int itemAppearPossibility;
            int.TryParse(arr[i], out itemAppearPossibility);
            if (m_range - itemAppearPossibility <= 0)
            {
                itemIndex = i + 1;
                break;
            }
            else m_range -= itemAppearPossibility;
        }
    }
    public void SetShow(bool m_bValue)
    {
        if (m_UIroot.activeSelf != m_bValue) m_UIroot.SetActive(m_bValue);
        if (m_bValue)
        {
            m_isShow = true;
            m_goodEffect.SetActive(false);
            m_ArrowBtn.SetActive(true);
            m_GetBtn.SetActive(false);
            UICamera.selectedObject = m_ArrowBtn;
        }
        else { m_isShow = false; CancelInvoke("changeColor"); }
    }
    void WheelRo()
    {
        // Turns clockwise by speed degrees per tick and adds one to speed per tick until it
        // reaches m_MaxSpeed. Full speed is reached after about m_accelerateTime seconds.
        m_Wheel.transform.Rotate(-Vector3.forward * speed);
        if (speed < m_MaxSpeed)
            speed++;
    }
    void WheelStop()
    {
        m_Wheel.transform.Rotate(-Vector3.forward * speed);
        // Speed drops by one per tick until it reaches 2. After that, RoToSelected keeps turning
        // at 2 degrees per tick until Update finds the target slice.
        if (speed > 2)
            speed--;
        else
        {
            m_CheckStop = true;
            CancelInvoke("WheelStop");
           
            InvokeRepeating("RoToSelected", 0.001f, m_accelerateTime / m_MaxSpeed);
        }
    }
    private void RoToSelected()
    {
        m_Wheel.transform.Rotate(-Vector3.forward * speed);
    }
    private int tempIndex;
    void Update()
    {
        if (m_slow)
            m_Wheel.transform.Rotate(-Vector3.forward * speed*0.4f);
        if (m_isShow)
        {
            if (m_ArrowBtn.activeSelf && !m_GetBtn.activeSelf)
                UICamera.selectedObject = m_ArrowBtn;
            else if (!m_ArrowBtn.activeSelf && m_GetBtn.activeSelf)
                UICamera.selectedObject = m_GetBtn;
        }
        // After Check matches, m_slow lets the wheel drift at 0.4 times speed each frame for 0.2
        // s, and then Over shows the result at 0.5 s.
        if (m_CheckStop)
        {
            if (Check())
            {
                m_slow = true;
                CancelInvoke("RoToSelected");
                Invoke("Waggle", 0.2f);
                Invoke("Over", 0.5f);
                m_CheckStop = false;
                
            }
        }
    }
    void Waggle()
    {
        m_slow = false;
    }
    void Over()
    {
        m_ArrowBtn.SetActive(false);
        m_GetBtn.SetActive(true);
        // The prize index picks the sprite name. Indices 1 and 5 get a different sound and the
        // highlight effect.
        m_GetBtn.GetComponent<UISprite>().spriteName = "Bouns_" + itemIndex;
        GameObject effect = Instantiate(m_Effect, m_GetBtn.transform.position, Quaternion.identity) as GameObject;
        Destroy(effect, 2f);
        InvokeRepeating("changeColor", 0.001f,0.5f);
        m_LightAnimator.SetTrigger("Flash");
        if (itemIndex == 1 || itemIndex == 5)
        {
        GameSounds.Instance.PlaySound("SE_1043");
        m_goodEffect.SetActive(true);
        }
        else
        {
            GameSounds.Instance.PlaySound("SE_1040");
        }
        UICamera.selectedObject = m_GetBtn;
    }
    public void itemGet()
    {
        ItemAdd(itemIndex);
        // The sum of all positive correct-answer counts is compared with 700. Reaching it shows
        // the finish panel instead of refreshing stage select.
        if (GetAllCorrectNum() >= 700)
        {
            UI_Finish.Instance.SetShow(true);
        }
        else
        {
            UICamera.selectedObject = Hero.Myhero.m_lastBtn;
            UI_stageselect.Instance.RefreshSPdata();
            UI_stageselect.Instance.SetData(Hero.Myhero.m_TixingToStart);
        }
        SetShow(false);
        UI_stageselect.Instance.m_canEscapeReturn = true;
    }
    /// <summary>
    /// 计算题库里的正确率数之和
    /// </summary>
    private int GetAllCorrectNum()
    {
        int temp = 0;
        for (int i = 0; i < Hero.Myhero.m_CorrectNumberList.Count; i++)
        {
            for (int j = 0; j < Hero.Myhero.m_CorrectNumberList[i].Count; j++)
            {
                if (Hero.Myhero.m_CorrectNumberList[i][j] > 0)
                    temp += Hero.Myhero.m_CorrectNumberList[i][j];
            }
        }
        return temp;
    }

    private void ItemAdd(int index)
    {
        Hero.Myhero.m_SP += ItemConfig.Instance.ItemConfigList[index].m_SP;
        Hero.Myhero.m_itemNum += ItemConfig.Instance.ItemConfigList[index].m_item;
        PhotonGame.Instance.Request_changeRoleSP(ItemConfig.Instance.ItemConfigList[index].m_SP);
        PhotonGame.Instance.Request_Useitem(ItemConfig.Instance.ItemConfigList[index].m_item, Hero.Myhero.m_UsedHelp);
    }
    private void changeColor()
    {
        // Gives each light a random opaque color. The int overload of Random.Range excludes 10, so
        // each channel is 0.0 to 0.9 in steps of 0.1.
        foreach (UISprite sprite in m_lights)
        {
            float num=Random.Range(0,10);
            float num2 = Random.Range(0, 10);
            float num3 = Random.Range(0, 10);
            Color color = new Color(num / 10, num2 / 10, num3 / 10, 1);
            sprite.color = color;
        }
    }

    public bool Check()
    {
        // The angle between the wheel's up and the panel's up runs from 0 to 180, and the sign of
        // the wheel's up.x picks the side. On the right side, 45-degree bands map to slices 1 to
        // 4, and on the left side the same bands map to slices 8 down to 5. For example, 100
        // degrees gives slice 3 on the right and slice 6 on the left.
        float temp = Vector3.Angle(m_Wheel.transform.up, transform.up);
        if (m_Wheel.transform.up.x >= 0)
        {
            if (temp >= 0 && temp < 45)
                tempIndex = 1;
            else if (temp >= 45 && temp < 90)
                tempIndex = 2;
            else if (temp >= 90 && temp < 135)
                tempIndex = 3;
            else if (temp >= 135 && temp < 180)
                tempIndex = 4;
        }
        else if (m_Wheel.transform.up.x < 0)
        {
            if (temp > 0 && temp <= 45)
                tempIndex = 8;
            else if (temp > 45 && temp <= 90)
                tempIndex = 7;
            else if (temp > 90 && temp <= 135)
                tempIndex = 6;
            else if (temp > 135 && temp <= 180)
                tempIndex = 5;
        }
        if (itemIndex == tempIndex)
            return true;
        return false;
    }
}
