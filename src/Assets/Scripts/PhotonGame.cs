/*
 * Runs the client's single Photon UDP connection to the game server, and also handles Android
 * store purchases and turns gamepad keys into UI input. A one-second timer retries the connection
 * while offline. Once connected, the same timer walks the login sequence: login and first role
 * data, then SP, then second role data. Each step is gated by a flag on Hero.Myhero that
 * OnOperationResponse sets when the reply arrives. Request methods pack parameters into byte-keyed
 * dictionaries and send them with OpCustom; replies are only delivered while Update keeps calling
 * Service. Keys polled each frame are debounced and become UICamera key or click events on the
 * selected object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CGProtocol;
using ExitGames.Client.Photon;
using Umeng;

public class PhotonGame : MonoBehaviour, IPhotonPeerListener
{

	/// <summary>
	/// Signature of the callback stored in m_useitem, which runs when Y is pressed in the Game_Play
	/// scene.
	/// </summary>
	public delegate void ClickUseItem();

	 /// <summary>
	 /// Used as the connection target only when IsLocal is true at Awake.
	 /// </summary>
	 [HideInInspector] public string ServerAddress = "192.168.0.4:5055";
	 [HideInInspector] public const string PublicServerAddress = "203.0.113.1:5055";
	 /// <summary>
	 /// Read once in Awake to choose the address; changing it afterwards does not affect the
	 /// address already chosen.
	 /// </summary>
	 public bool IsLocal = true;
	 /// <summary>
	 /// Application name passed to PhotonPeer.Connect together with the address.
	 /// </summary>
	 protected string ServerApplication = "CGServer_xiaomi";
	/// <summary>
	/// Purchase throttle. It is cleared when a store purchase starts, and RefreshCanbuy sets it
	/// back five seconds later, so a second purchase inside that window never reaches the store.
	/// </summary>
	private bool m_Canbuy = true;
	protected PhotonPeer peer;

	/// <summary>
	/// Assigned in Awake, so the last instance to wake is the one other code reaches.
	/// </summary>
	public static PhotonGame Instance;
	/// <summary>
	/// Re-created on every Android call rather than kept from an earlier one.
	/// </summary>
	private AndroidJavaClass jc;
	private AndroidJavaObject jo;

	/// <summary>
	/// Pending purchase item and bill that Repeat_Request resends; Request_BuyItem writes both.
	/// </summary>
	private int m_itemID = 200;
	private string m_itemBill = "1";
	public ClickUseItem m_useitem;

	/// <summary>
	/// Runs before Start, so the address is fixed before the peer first connects. Clearing the
	/// connected flag makes the first timer tick attempt a connection.
	/// </summary>
	private void Awake()
	{
		Instance = this;
		ServerConnected = false;
		Screen.showCursor = false;
		if (IsLocal)
		{
			CurrentServerAddress = ServerAddress;
		}
		else
		{
			CurrentServerAddress = PublicServerAddress;
		}
	}

	private string CurrentServerAddress { get; set; }

	/// <summary>
	/// Set only by OnStatusChanged. It gates the login sequence and decides whether a purchase is
	/// sent now or deferred.
	/// </summary>
	public bool ServerConnected { get; set; }

	/// <summary>
	/// Creates the UDP peer, then starts two one-second timers: one drives connection and login,
	/// the other restores UI focus. The peer must exist before RepeatingConnected first runs 0.001
	/// seconds later.
	/// </summary>
	private void Start()
	{
		checking = true;
		this.peer = new PhotonPeer(this, ConnectionProtocol.Udp);
		base.InvokeRepeating("RepeatingConnected", 0.001f, 1f);
		base.InvokeRepeating("checking_selectobject", 0.001f, 1f);
	}

	/// <summary>
	/// True while the focus watchdog is armed. It goes false once an empty selection is noticed, so
	/// the delayed check is scheduled only once per loss.
	/// </summary>
	private bool checking;

	/// <summary>
	/// First of three watchdog stages. An empty selection schedules checking_delay one second out;
	/// any selection cancels the pending stages and rearms the watchdog. With the one-second tick,
	/// a default object is reselected roughly two to three seconds after focus is lost.
	/// </summary>
	private void checking_selectobject()
	{
		if (UICamera.selectedObject == null)
		{
			if (checking)
			{
				checking = false;
				base.Invoke("checking_delay", 1f);
			}
		}
		else
		{
			checking = true;
			base.CancelInvoke("checking_delay");
			base.CancelInvoke("CheckCameraSelectObject");
		}
	}

	/// <summary>
	/// Second stage: if the selection is still empty, schedules the restore one more second out;
	/// otherwise it rearms and cancels.
	/// </summary>
	private void checking_delay()
	{
		if (UICamera.selectedObject == null)
		{
			base.Invoke("CheckCameraSelectObject", 1f);
		}
		else
		{
			checking = true;
			base.CancelInvoke("checking_delay");
			base.CancelInvoke("CheckCameraSelectObject");
		}
	}

	/// <summary>
	/// Final stage. Both pending stages are cancelled first so no stale call fires later. The
	/// default target depends on the scene: in Game_Main, the open panel's entry at the hero's
	/// current index; in Game_Play, the first question item. Other scenes get no selection, but the
	/// watchdog is still rearmed.
	/// </summary>
	private void CheckCameraSelectObject()
	{
		base.CancelInvoke("checking_delay");
		base.CancelInvoke("CheckCameraSelectObject");

		if (UICamera.selectedObject == null)
		{
			if (Application.loadedLevelName == "Game_Main")
			{
				if (UI_TixingPanel.Instance && UI_TixingPanel.Instance.m_IsShow)
				{
					// The index comes from Hero.Myhero and must lie within the panel's list.
					UICamera.selectedObject = UI_TixingPanel.Instance.m_TableList[Hero.Myhero.m_TixingToStart];
				}
				else if (UI_stageselect.Instance && UI_stageselect.Instance.m_IsShow)
				{
					UICamera.selectedObject = UI_stageselect.Instance.m_StageItemList[Hero.Myhero.m_SelectedStage].gameObject;
				}
			}
			if (Application.loadedLevelName == "Game_Play")
			{
				UICamera.selectedObject = UI_GamePanel.Instance.m_QuestionItemList[0].gameObject;
			}
			checking = true;
		}
	}

	/// <summary>
	/// Service must run every frame, or queued operations are never sent and neither
	/// OnOperationResponse nor OnStatusChanged is called. A null peer is replaced and connected at
	/// once.
	/// </summary>
	private void Update()
	{
		if (this.peer != null)
		{
			this.peer.Service();
		}
		else
		{
			this.peer = new PhotonPeer(this, ConnectionProtocol.Udp);
			Connected();
		}
		// Gamepad polling runs every frame, after network servicing.
		CommontJostickInputKeyCodeControl();
	}

	/// <summary>
	/// Connection and login state machine, run every second. While offline it retries Connect.
	/// While online it sends whichever request the Hero.Myhero flags show is still missing. Each
	/// request repeats every tick until its reply sets the matching flag.
	/// </summary>
	private void RepeatingConnected()
	{
		if (this.ServerConnected)
		{
			if (!Hero.Myhero.m_GettedRoledata0)
			{
				// Login and the first role data request go out in the same tick, so the role data
				// request carries whatever role ID is stored at that moment. Both repeat until the
				// first role data reply sets m_GettedRoledata0.
				Request_Login(SystemInfo.deviceUniqueIdentifier, SystemInfo.deviceName, "TVP", "PuTaoDaTing", "1.2.0");
				Request_roleData0();
			}
			if (!Hero.Myhero.m_GettedSP && Hero.Myhero.m_GettedRoledata0)
			{
				Request_GetSP();
			}
			if (Hero.Myhero.m_GettedRoledata0 && !Hero.Myhero.m_GettedRoledata1)
			{
				Request_roleData1();
			}
		}
		else
		{
			Connected();
		}
	}

	private void ReturnGameLogin()
	{
		// Cancels any further scheduled call to itself before switching to the login scene.
		this.CancelInvoke("ReturnGameLogin");

		UISwitchScene.Instance.ScaleDown("Game_Login");
	}

	/// <summary>
	/// A SecurityException from Connect goes to DebugReturn, which discards it; the next
	/// RepeatingConnected tick tries again.
	/// </summary>
	private void Connected()
	{
		try
		{
			this.peer.Connect(this.CurrentServerAddress, this.ServerApplication);
		}
		catch (System.Security.SecurityException exception)
		{
			this.DebugReturn(DebugLevel.OFF, exception.ToString());
		}
	}

	/// <summary>
	/// Listener callback for library log output; its empty body drops every message.
	/// </summary>
	public void DebugReturn(DebugLevel m_lv, string m_str)
	{
	}

	public static string m_textGetProduct;

	/// <summary>
	/// With m_pureversion the item is granted locally, using its configured count, with no charge.
	/// Otherwise, if the item is configured and the throttle is open, the store is called through
	/// the Android activity with the title and with the price divided by 100, truncated to int: a
	/// price of 650 is sent as 6. In the store branch, bill polling restarts even when the purchase
	/// was throttled or the item is unknown.
	/// </summary>
	public void SDKRequest_BuyItem(int m_index, bool m_pureversion = false)
	{
		if (m_pureversion)
		{
			if (Item_Config.Instance.ItemConfigList.ContainsKey(m_index))
			{
				Hero.Myhero.RefreshItem(m_index, Item_Config.Instance.ItemConfigList[m_index].m_ItemNum, false);
			}
		}
		else
		{
			if (Item_Config.Instance.ItemConfigList.ContainsKey(m_index) && m_Canbuy)
			{
				m_Canbuy = false;
				StartCoroutine(RefreshCanbuy(5f));
				if (UI_loadingicon.Instance)
				{
					UI_loadingicon.Instance.SetShow(true);
				}

				jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

				jo.Call("SDKRequest_BuyItem", m_index.ToString(), Item_Config.Instance.ItemConfigList[m_index].m_Title,
					(int) (Item_Config.Instance.ItemConfigList[m_index].m_Price / 100f));
			}
			// Cancelling first keeps repeated purchases from stacking several polling timers.
			base.CancelInvoke("SDKRequest_GetBills");
			base.InvokeRepeating("SDKRequest_GetBills", 1f, 3f);
		}
	}


	/// <summary>
	/// Maps item IDs 100–102 and 200–202 to product codes. Any other ID returns the code for item
	/// 100. The five lookup tables below use the same ID set, so they must be extended together.
	/// </summary>
	public string GetYiShiTengID(int item_id)
	{
		string product = "PP000000000000011301";
		if (item_id == 100)
		{
			product = "PP000000000000011301";
		}
		if (item_id == 101)
		{
			product = "PP000000000000011302";
		}
		if (item_id == 102)
		{
			product = "PP000000000000011303";
		}
		if (item_id == 200)
		{
			product = "PP000000000000011304";
		}
		if (item_id == 201)
		{
			product = "PP000000000000011305";
		}
		if (item_id == 202)
		{
			product = "PP000000000000011306";
		}

		return product;
	}

	/// <summary>
	/// Same ID set as GetYiShiTengID; an unknown ID gets the entry for item 100.
	/// </summary>
	public string GetAiYouXiID(int item_id)
	{
		string productId = "90490";
		if (item_id == 100)
		{
			productId = "90490";
		}
		if (item_id == 101)
		{
			productId = "90491";
		}
		if (item_id == 102)
		{
			productId = "90492";
		}
		if (item_id == 200)
		{
			productId = "90493";
		}
		if (item_id == 201)
		{
			productId = "90494";
		}
		if (item_id == 202)
		{
			productId = "90495";
		}
		return productId;
	}

	/// <summary>
	/// Description text per item ID; an unknown ID gets item 100's text.
	/// </summary>
	public string GetAiYouXiDesc(int item_id)
	{
		string desc = "购买1个智慧皇冠";
		if (item_id == 100)
		{
			desc = "购买1个智慧皇冠";
		}
		if (item_id == 101)
		{
			desc = "购买6个智慧皇冠";
		}
		if (item_id == 102)
		{
			desc = "购买15个智慧皇冠";
		}
		if (item_id == 200)
		{
			desc = "购买2个信心";
		}
		if (item_id == 201)
		{
			desc = "购买12个信心";
		}
		if (item_id == 202)
		{
			desc = "购买25个信心";
		}

		return desc;
	}

	/// <summary>
	/// Maps the six item IDs to "1"–"6" in order; any other ID gives "1".
	/// </summary>
	public string GetYiDongJiDiIndex(int m_index)
	{
		string result = "1";

		if (m_index == 100)
		{
			result = "1";
		}
		else if (m_index == 101)
		{
			result = "2";
		}
		else if (m_index == 102)
		{
			result = "3";
		}
		else if (m_index == 200)
		{
			result = "4";
		}
		else if (m_index == 201)
		{
			result = "5";
		}
		else if (m_index == 202)
		{
			result = "6";
		}

		return result;
	}

	/// <summary>
	/// Maps the six item IDs to "001"–"006" in order; any other ID gives "001".
	/// </summary>
	public string GetYiDongJiDiProduct(int m_index)
	{
		string result = "001";

		if (m_index == 100)
		{
			result = "001";
		}
		else if (m_index == 101)
		{
			result = "002";
		}
		else if (m_index == 102)
		{
			result = "003";
		}
		else if (m_index == 200)
		{
			result = "004";
		}
		else if (m_index == 201)
		{
			result = "005";
		}
		else if (m_index == 202)
		{
			result = "006";
		}

		return result;
	}

	/// <summary>
	/// Maps the six item IDs to numbered product names; any other ID gives the first one.
	/// </summary>
	public string GetXiaoMiProduct(int m_index)
	{
		string result = "CrazyGuess_Item_1";

		if (m_index == 100)
		{
			result = "CrazyGuess_Item_1";
		}
		else if (m_index == 101)
		{
			result = "CrazyGuess_Item_2";
		}
		else if (m_index == 102)
		{
			result = "CrazyGuess_Item_3";
		}
		else if (m_index == 200)
		{
			result = "CrazyGuess_Item_4";
		}
		else if (m_index == 201)
		{
			result = "CrazyGuess_Item_5";
		}
		else if (m_index == 202)
		{
			result = "CrazyGuess_Item_6";
		}

		return result;
	}


	/// <summary>
	/// Polled by the timer that SDKRequest_BuyItem starts, until an opc_SendBills reply cancels it.
	/// </summary>
	public void SDKRequest_GetBills()
	{
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("SDKRequest_GetBills", string.Empty);
	}

	/// <summary>
	/// Expects "bills;productids", each half ending in a comma. A string with no ';' makes res[1]
	/// throw. For example, "b1,b2,;101,201," sends "b1,b2" and "101,201".
	/// </summary>
	public void SDKGetBillsReturn(string m_bill)
	{
		string[] res = m_bill.Split(';');

		res[0] = res[0].TrimEnd(',');
		res[1] = res[1].TrimEnd(',');

		Request_SendBills(res[0], res[1]);
	}

	/// <summary>
	/// Sent only once login has stored a positive role ID. Otherwise it is silently dropped, and
	/// the polling timer resends it later.
	/// </summary>
	public void Request_SendBills(string m_bills, string m_productids)
	{
		if (Hero.Myhero.m_roleID > 0)
		{
			Dictionary<byte, object> v_ht = new Dictionary<byte, object>();

			v_ht.Add(7, Hero.Myhero.m_roleID);
			v_ht.Add(17, m_bills);
			v_ht.Add(19, m_productids);

			this.peer.OpCustom((byte) CGOpCode.opc_SendBills, v_ht, true);
		}
	}

	/// <summary>
	/// Hides the loading icon if one exists; the string argument is ignored.
	/// </summary>
	public void SDKHideLoading(string m_str = "")
	{
		if (UI_loadingicon.Instance)
		{
			UI_loadingicon.Instance.SetShow(false);
		}
	}

	/// <summary>
	/// Coroutine that reopens the purchase throttle once the delay has passed.
	/// </summary>
	private IEnumerator RefreshCanbuy(float m_delaytime)
	{
		yield return new WaitForSeconds(m_delaytime);
		m_Canbuy = true;
	}

	/// <summary>
	/// Keys 0, 10, 11, 16 and 20 carry device ID, device name, platform, manufacturer and version.
	/// On success, key 7 of the reply becomes the role ID.
	/// </summary>
	public void Request_Login(string m_str = "unknown", string m_name = "unknown", string m_platform = "unknown",
		string m_manufacturer = "PureVersion", string m_versionID = "1.0.1")
	{
		Dictionary<byte, object> v_ht = new Dictionary<byte, object>();

		v_ht.Add(0, m_str);
		v_ht.Add(10, m_name);
		v_ht.Add(11, m_platform);
		v_ht.Add(20, m_versionID);
		v_ht.Add(16, m_manufacturer);


		this.peer.OpCustom((byte) CGOpCode.opc_Login, v_ht, true);
	}

	public void RefreshOfflineTime()
	{
		Dictionary<byte, object> v_ht = new Dictionary<byte, object>();
		v_ht.Add(7, Hero.Myhero.m_roleID);

		this.peer.OpCustom((byte) CGOpCode.opc_refreshOfflineTime, v_ht, true);
	}

	/// <summary>
	/// A successful reply fills the online and offline times and sets m_GettedSP, which stops
	/// RepeatingConnected from asking again.
	/// </summary>
	public void Request_GetSP()
	{
		Dictionary<byte, object> v_ht = new Dictionary<byte, object>();
		v_ht.Add(7, Hero.Myhero.m_roleID);

		this.peer.OpCustom((byte) CGOpCode.opc_getRoleSP, v_ht, true);
	}

	/// <summary>
	/// Retry hook for a purchase deferred while offline. It runs once per scheduling, and
	/// Request_BuyItem reschedules it for as long as the connection is down.
	/// </summary>
	private void Refresh_request_buyitem()
	{
		if (!string.IsNullOrEmpty(Hero.Myhero.m_Buyitembill))
		{
			Request_BuyItem(Hero.Myhero.m_Buyitembill);
		}
	}

	/// <summary>
	/// Takes "itemID,bill". While offline, it stores the string on Hero.Myhero and retries in one
	/// second. Once online, it splits on ','. An unparsable ID becomes 0, and an empty bill is
	/// replaced by a new GUID. It then starts Repeat_Request every second. A string without a comma
	/// makes res[1] throw. For example, "201," sends item 201 with a fresh GUID bill.
	/// </summary>
	public void Request_BuyItem(string m_index)
	{
		if (UI_loadingicon.Instance)
		{
			UI_loadingicon.Instance.SetShow(true);
		}
		if (!ServerConnected)
		{
			Hero.Myhero.m_Buyitembill = m_index;
			CancelInvoke("Refresh_request_buyitem");
			Invoke("Refresh_request_buyitem", 1f);
			return;
		}

		string[] res = m_index.Split(',');
		int id = 0;
		int.TryParse(res[0], out id);
		string bill = res[1];

		if (string.IsNullOrEmpty(bill))
		{
			bill = Guid.NewGuid().ToString();
		}

		m_itemID = id;
		m_itemBill = bill;

		CancelInvoke("Refresh_request_buyitem");
		// Keeps resending each second until an opc_changeRoleItem reply of any return code cancels
		// it, so the server can receive the same bill more than once.
		InvokeRepeating("Repeat_Request", 0.001f, 1f);
	}

	private void Repeat_Request()
	{
		// Sends nothing while the item ID is not positive or login has not produced a role ID, but
		// the timer keeps running.
		if (m_itemID > 0 && Hero.Myhero.m_roleID > 0)
		{
			Dictionary<byte, object> v_ht = new Dictionary<byte, object>();
			v_ht.Add(7, Hero.Myhero.m_roleID);
			v_ht.Add(14, m_itemID);
			v_ht.Add(18, m_itemBill);
			v_ht.Add(11, "PuTaoDaTing");
			this.peer.OpCustom((byte) CGOpCode.opc_changeRoleItem, v_ht, true);
		}
	}

	public void Request_QuitGame()
	{
		Dictionary<byte, object> v_ht = new Dictionary<byte, object>();
		v_ht.Add(7, Hero.Myhero.m_roleID);

		this.peer.OpCustom((byte) CGOpCode.opc_QuitGame, v_ht, true);
	}

	public void Request_roleData0()
	{
		Dictionary<byte, object> v_ht = new Dictionary<byte, object>();
		v_ht.Add(7, Hero.Myhero.m_roleID);

		this.peer.OpCustom((byte) CGOpCode.opc_ReadMyRoleData0, v_ht, true);
	}

	public void Request_roleData1()
	{
		Dictionary<byte, object> v_ht = new Dictionary<byte, object>();
		v_ht.Add(7, Hero.Myhero.m_roleID);

		this.peer.OpCustom((byte) CGOpCode.opc_ReadMyRoleData1, v_ht, true);
	}

	public void Request_changeRoleSP(int m_spNum)
	{
		Dictionary<byte, object> v_ht = new Dictionary<byte, object>();
		v_ht.Add(7, Hero.Myhero.m_roleID);
		v_ht.Add(32, m_spNum);

		this.peer.OpCustom((byte) CGOpCode.opc_ChangeRoleSP, v_ht, true);
	}

	public void Request_Useitem(int m_itemNum, int m_ifuse = 1)
	{
		// A count of zero sends nothing.
		if (m_itemNum != 0)
		{
			Dictionary<byte, object> v_ht = new Dictionary<byte, object>();
			v_ht.Add(7, Hero.Myhero.m_roleID);
			v_ht.Add(33, m_itemNum);
			v_ht.Add(29, m_ifuse);

			this.peer.OpCustom((byte) CGOpCode.opc_ChangeRoleItem, v_ht, true);
		}
	}

	public void Request_GameEndReturn(roleDataLocate m_locate, int m_correctNum)
	{
		Dictionary<byte, object> v_ht = new Dictionary<byte, object>();
		v_ht.Add(7, Hero.Myhero.m_roleID);
		v_ht.Add(35, (int) m_locate);
		v_ht.Add(34, m_correctNum);

		this.peer.OpCustom((byte) CGOpCode.opc_ModifyRoleData, v_ht, true);
	}

	/// <summary>
	/// Key 36 carries 70 plus the index, matching the unlock parameters 70–76 read from the second
	/// role data reply; index 2 is sent as 72.
	/// </summary>
	public void Request_UnlockNewTixing(int m_TiXingIndex)
	{
		Dictionary<byte, object> v_ht = new Dictionary<byte, object>();
		v_ht.Add(7, Hero.Myhero.m_roleID);
		v_ht.Add(36, (70 + m_TiXingIndex));

		this.peer.OpCustom((byte) CGOpCode.opc_UnlockTixing, v_ht, true);
	}

	/// <summary>
	/// Sends the 7×10 score grid with key row*10+column, except rows 5 and 6, which go to keys
	/// 60–69 and 50–59. The second role data reply reads them back with the same swap, so both must
	/// change together. The role ID uses key 83 because keys 0–69 are taken by the grid.
	/// </summary>
	public void Request_SaveRoledata()
	{
		Dictionary<byte, object> v_ht = new Dictionary<byte, object>();
		v_ht.Add(83, Hero.Myhero.m_roleID);

		v_ht.Add(0, Hero.Myhero.m_CorrectNumberList[0][0]);
		v_ht.Add(1, Hero.Myhero.m_CorrectNumberList[0][1]);
		v_ht.Add(2, Hero.Myhero.m_CorrectNumberList[0][2]);
		v_ht.Add(3, Hero.Myhero.m_CorrectNumberList[0][3]);
		v_ht.Add(4, Hero.Myhero.m_CorrectNumberList[0][4]);
		v_ht.Add(5, Hero.Myhero.m_CorrectNumberList[0][5]);
		v_ht.Add(6, Hero.Myhero.m_CorrectNumberList[0][6]);
		v_ht.Add(7, Hero.Myhero.m_CorrectNumberList[0][7]);
		v_ht.Add(8, Hero.Myhero.m_CorrectNumberList[0][8]);
		v_ht.Add(9, Hero.Myhero.m_CorrectNumberList[0][9]);
		v_ht.Add(10, Hero.Myhero.m_CorrectNumberList[1][0]);
		v_ht.Add(11, Hero.Myhero.m_CorrectNumberList[1][1]);
		v_ht.Add(12, Hero.Myhero.m_CorrectNumberList[1][2]);
		v_ht.Add(13, Hero.Myhero.m_CorrectNumberList[1][3]);
		v_ht.Add(14, Hero.Myhero.m_CorrectNumberList[1][4]);
		v_ht.Add(15, Hero.Myhero.m_CorrectNumberList[1][5]);
		v_ht.Add(16, Hero.Myhero.m_CorrectNumberList[1][6]);
		v_ht.Add(17, Hero.Myhero.m_CorrectNumberList[1][7]);
		v_ht.Add(18, Hero.Myhero.m_CorrectNumberList[1][8]);
		v_ht.Add(19, Hero.Myhero.m_CorrectNumberList[1][9]);
		v_ht.Add(20, Hero.Myhero.m_CorrectNumberList[2][0]);
		v_ht.Add(21, Hero.Myhero.m_CorrectNumberList[2][1]);
		v_ht.Add(22, Hero.Myhero.m_CorrectNumberList[2][2]);
		v_ht.Add(23, Hero.Myhero.m_CorrectNumberList[2][3]);
		v_ht.Add(24, Hero.Myhero.m_CorrectNumberList[2][4]);
		v_ht.Add(25, Hero.Myhero.m_CorrectNumberList[2][5]);
		v_ht.Add(26, Hero.Myhero.m_CorrectNumberList[2][6]);
		v_ht.Add(27, Hero.Myhero.m_CorrectNumberList[2][7]);
		v_ht.Add(28, Hero.Myhero.m_CorrectNumberList[2][8]);
		v_ht.Add(29, Hero.Myhero.m_CorrectNumberList[2][9]);
		v_ht.Add(30, Hero.Myhero.m_CorrectNumberList[3][0]);
		v_ht.Add(31, Hero.Myhero.m_CorrectNumberList[3][1]);
		v_ht.Add(32, Hero.Myhero.m_CorrectNumberList[3][2]);
		v_ht.Add(33, Hero.Myhero.m_CorrectNumberList[3][3]);
		v_ht.Add(34, Hero.Myhero.m_CorrectNumberList[3][4]);
		v_ht.Add(35, Hero.Myhero.m_CorrectNumberList[3][5]);
		v_ht.Add(36, Hero.Myhero.m_CorrectNumberList[3][6]);
		v_ht.Add(37, Hero.Myhero.m_CorrectNumberList[3][7]);
		v_ht.Add(38, Hero.Myhero.m_CorrectNumberList[3][8]);
		v_ht.Add(39, Hero.Myhero.m_CorrectNumberList[3][9]);
		v_ht.Add(40, Hero.Myhero.m_CorrectNumberList[4][0]);
		v_ht.Add(41, Hero.Myhero.m_CorrectNumberList[4][1]);
		v_ht.Add(42, Hero.Myhero.m_CorrectNumberList[4][2]);
		v_ht.Add(43, Hero.Myhero.m_CorrectNumberList[4][3]);
		v_ht.Add(44, Hero.Myhero.m_CorrectNumberList[4][4]);
		v_ht.Add(45, Hero.Myhero.m_CorrectNumberList[4][5]);
		v_ht.Add(46, Hero.Myhero.m_CorrectNumberList[4][6]);
		v_ht.Add(47, Hero.Myhero.m_CorrectNumberList[4][7]);
		v_ht.Add(48, Hero.Myhero.m_CorrectNumberList[4][8]);
		v_ht.Add(49, Hero.Myhero.m_CorrectNumberList[4][9]);
		v_ht.Add(60, Hero.Myhero.m_CorrectNumberList[5][0]);
		v_ht.Add(61, Hero.Myhero.m_CorrectNumberList[5][1]);
		v_ht.Add(62, Hero.Myhero.m_CorrectNumberList[5][2]);
		v_ht.Add(63, Hero.Myhero.m_CorrectNumberList[5][3]);
		v_ht.Add(64, Hero.Myhero.m_CorrectNumberList[5][4]);
		v_ht.Add(65, Hero.Myhero.m_CorrectNumberList[5][5]);
		v_ht.Add(66, Hero.Myhero.m_CorrectNumberList[5][6]);
		v_ht.Add(67, Hero.Myhero.m_CorrectNumberList[5][7]);
		v_ht.Add(68, Hero.Myhero.m_CorrectNumberList[5][8]);
		v_ht.Add(69, Hero.Myhero.m_CorrectNumberList[5][9]);
		v_ht.Add(50, Hero.Myhero.m_CorrectNumberList[6][0]);
		v_ht.Add(51, Hero.Myhero.m_CorrectNumberList[6][1]);
		v_ht.Add(52, Hero.Myhero.m_CorrectNumberList[6][2]);
		v_ht.Add(53, Hero.Myhero.m_CorrectNumberList[6][3]);
		v_ht.Add(54, Hero.Myhero.m_CorrectNumberList[6][4]);
		v_ht.Add(55, Hero.Myhero.m_CorrectNumberList[6][5]);
		v_ht.Add(56, Hero.Myhero.m_CorrectNumberList[6][6]);
		v_ht.Add(57, Hero.Myhero.m_CorrectNumberList[6][7]);
		v_ht.Add(58, Hero.Myhero.m_CorrectNumberList[6][8]);
		v_ht.Add(59, Hero.Myhero.m_CorrectNumberList[6][9]);


		this.peer.OpCustom((byte) CGOpCode.opc_SaveRoledata, v_ht, true);
	}

	/// <summary>
	/// The three statistics reports share keys 7, 2 and 3 for role, m_tixing and m_timu. Each adds
	/// one value under its own key: 6, 12 or 5.
	/// </summary>
	public void Update_TongjiRenshu(int m_tixing, int m_timu, int m_isBuy = 0)
	{
		Dictionary<byte, object> v_ht = new Dictionary<byte, object>();
		v_ht.Add(7, Hero.Myhero.m_roleID);
		v_ht.Add(2, m_tixing);
		v_ht.Add(3, m_timu);
		v_ht.Add(6, m_isBuy);

		this.peer.OpCustom((byte) CGOpCode.opc_TongjiRenshu, v_ht, true);
	}

	public void Update_TongjiTili(int m_tixing, int m_timu, int m_tili = 0)
	{
		Dictionary<byte, object> v_ht = new Dictionary<byte, object>();
		v_ht.Add(7, Hero.Myhero.m_roleID);
		v_ht.Add(2, m_tixing);
		v_ht.Add(3, m_timu);
		v_ht.Add(12, m_tili);

		this.peer.OpCustom((byte) CGOpCode.opc_TongjiTili, v_ht, true);
	}

	public void Update_TongjiDaoju(int m_tixing, int m_timu, int m_daoju = 0)
	{
		Dictionary<byte, object> v_ht = new Dictionary<byte, object>();
		v_ht.Add(7, Hero.Myhero.m_roleID);
		v_ht.Add(2, m_tixing);
		v_ht.Add(3, m_timu);
		v_ht.Add(5, m_daoju);

		this.peer.OpCustom((byte) CGOpCode.opc_TongjiDaoju, v_ht, true);
	}

	/// <summary>
	/// Server events are ignored; only operation replies are acted on.
	/// </summary>
	public void OnEvent(EventData eventData)
	{
	}

	/// <summary>
	/// Dispatches replies by operation code. Parameter keys are defined per operation, so one key
	/// can mean different fields in different replies: key 15 is an item count in a purchase reply
	/// but a grid cell in the second role data. Unlisted return codes are ignored, apart from the
	/// timer cancellations that run for every code.
	/// </summary>
	public void OnOperationResponse(OperationResponse operationResponse)
	{
		switch (operationResponse.OperationCode)
		{
				//登录返回
			case (byte) CGOpCode.opc_Login:
				if (operationResponse.ReturnCode == 0)
				{
					// The (int) cast unboxes, so the server must send an int here; any other boxed
					// type throws InvalidCastException.
					Hero.Myhero.m_roleID = (int) operationResponse.Parameters[7];
					Hero.Myhero.m_haveConnected = true;
				}
				else if (operationResponse.ReturnCode == 2)
				{
					if (UI_Error.Instance)
					{
						UI_Error.Instance.setShow(true, 0);
					}
				}
				break;
				//购买道具返回
			case (byte) CGOpCode.opc_changeRoleItem:

				if (operationResponse.ReturnCode == 0)
				{
					if (UI_loadingicon.Instance)
					{
						UI_loadingicon.Instance.SetShow(false);
					}

					// Item IDs of 0 or less skip the inventory update, but are still recorded in
					// analytics, priced by GetPrice's default of 1.
					int itemid = (int) operationResponse.Parameters[14];

					if (itemid > 0)
					{
						int itemNum = (int) operationResponse.Parameters[15];

						Hero.Myhero.RefreshItem(itemid, itemNum, false);
					}

					// Return codes 0 and 1 both clear the pending bill, which ends the offline
					// retries; other codes leave it set.
					Hero.Myhero.m_Buyitembill = string.Empty;

					Umeng.GA.Buy(itemid.ToString(), 1, GetPrice(itemid));
				}
				else if (operationResponse.ReturnCode == 1)
				{
					Hero.Myhero.m_Buyitembill = string.Empty;
					if (UI_loadingicon.Instance)
					{
						UI_loadingicon.Instance.SetShow(false);
					}
					if (UI_buytips_xiaomi.Instance)
					{
						UI_buytips_xiaomi.Instance.SetShow(false, false);
					}
					if (UI_Tilitips.Instance)
					{
						UI_Tilitips.Instance.SetShow(false, true);
					}
				}
				// Runs for every return code, so any purchase reply stops the resend loop.
				CancelInvoke("Repeat_Request");

				break;
			case (byte) CGOpCode.opc_SendBills:
				if (operationResponse.ReturnCode == 0)
				{
					if (UI_loadingicon.Instance)
					{
						UI_loadingicon.Instance.SetShow(false);
					}
					var itemid = (int) operationResponse.Parameters[14];

					if (itemid > 0)
					{
						int itemNum = (int) operationResponse.Parameters[15];
						Hero.Myhero.RefreshItem(itemid, itemNum, false);
					}
				}

				// Any bill reply stops the polling started by SDKRequest_BuyItem.
				CancelInvoke("SDKRequest_GetBills");
				break;

			case (byte) CGOpCode.opc_getRoleSP:
				if (operationResponse.ReturnCode == 0)
				{
					// Parsing the string form accepts whichever integer type the server boxed; a
					// failed parse stores 0. GetSP runs only after both times are set.
					long.TryParse(operationResponse.Parameters[21].ToString(),
						out Hero.Myhero.m_OnLineTime);
					long.TryParse(operationResponse.Parameters[22].ToString(),
						out Hero.Myhero.m_OffLineTime);
					Hero.Myhero.GetSP();
					Hero.Myhero.m_GettedSP = true;
				}
				break;

				//获取玩家角色数据 0
			case (byte) CGOpCode.opc_ReadMyRoleData0:
				if (operationResponse.ReturnCode == 0)
				{
					Hero.Myhero.m_SP = (int) operationResponse.Parameters[23];
					Hero.Myhero.m_SPCD = (int) operationResponse.Parameters[27];
					// A hero below 100 SP whose cooldown is zero is given a cooldown of 300.
					if (Hero.Myhero.m_SP < 100 && Hero.Myhero.m_SPCD == 0)
					{
						Hero.Myhero.m_SPCD = 300;
					}
					Hero.Myhero.m_itemNum = (int) operationResponse.Parameters[15];
					Hero.Myhero.m_UsedHelp = (int) operationResponse.Parameters[29];
					Hero.Myhero.m_HaveReminded = (int) operationResponse.Parameters[30];
					Hero.Myhero.m_FirstWheel = (int) operationResponse.Parameters[31];
					Hero.Myhero.m_GettedRoledata0 = true;
				}
				break;
				//获取玩家角色数据 1
			case (byte) CGOpCode.opc_ReadMyRoleData1:
				if (operationResponse.ReturnCode == 0)
				{
					// The grid is rebuilt from scratch; without Clear, Add would throw on keys
					// already present. Rows 5 and 6 come from keys 60–69 and 50–59, mirroring
					// Request_SaveRoledata.
					Hero.Myhero.m_CorrectNumberList.Clear();
					Dictionary<int, int> dic1 = new Dictionary<int, int>();
					dic1.Add(0, (int) operationResponse.Parameters[0]);
					dic1.Add(1, (int) operationResponse.Parameters[1]);
					dic1.Add(2, (int) operationResponse.Parameters[2]);
					dic1.Add(3, (int) operationResponse.Parameters[3]);
					dic1.Add(4, (int) operationResponse.Parameters[4]);
					dic1.Add(5, (int) operationResponse.Parameters[5]);
					dic1.Add(6, (int) operationResponse.Parameters[6]);
					dic1.Add(7, (int) operationResponse.Parameters[7]);
					dic1.Add(8, (int) operationResponse.Parameters[8]);
					dic1.Add(9, (int) operationResponse.Parameters[9]);
					Hero.Myhero.m_CorrectNumberList.Add(0, dic1);
					Dictionary<int, int> dic2 = new Dictionary<int, int>();
					dic2.Add(0, (int) operationResponse.Parameters[10]);
					dic2.Add(1, (int) operationResponse.Parameters[11]);
					dic2.Add(2, (int) operationResponse.Parameters[12]);
					dic2.Add(3, (int) operationResponse.Parameters[13]);
					dic2.Add(4, (int) operationResponse.Parameters[14]);
					dic2.Add(5, (int) operationResponse.Parameters[15]);
					dic2.Add(6, (int) operationResponse.Parameters[16]);
					dic2.Add(7, (int) operationResponse.Parameters[17]);
					dic2.Add(8, (int) operationResponse.Parameters[18]);
					dic2.Add(9, (int) operationResponse.Parameters[19]);
					Hero.Myhero.m_CorrectNumberList.Add(1, dic2);
					Dictionary<int, int> dic3 = new Dictionary<int, int>();
					dic3.Add(0, (int) operationResponse.Parameters[20]);
					dic3.Add(1, (int) operationResponse.Parameters[21]);
					dic3.Add(2, (int) operationResponse.Parameters[22]);
					dic3.Add(3, (int) operationResponse.Parameters[23]);
					dic3.Add(4, (int) operationResponse.Parameters[24]);
					dic3.Add(5, (int) operationResponse.Parameters[25]);
					dic3.Add(6, (int) operationResponse.Parameters[26]);
					dic3.Add(7, (int) operationResponse.Parameters[27]);
					dic3.Add(8, (int) operationResponse.Parameters[28]);
					dic3.Add(9, (int) operationResponse.Parameters[29]);
					Hero.Myhero.m_CorrectNumberList.Add(2, dic3);
					Dictionary<int, int> dic4 = new Dictionary<int, int>();
					dic4.Add(0, (int) operationResponse.Parameters[30]);
					dic4.Add(1, (int) operationResponse.Parameters[31]);
					dic4.Add(2, (int) operationResponse.Parameters[32]);
					dic4.Add(3, (int) operationResponse.Parameters[33]);
					dic4.Add(4, (int) operationResponse.Parameters[34]);
					dic4.Add(5, (int) operationResponse.Parameters[35]);
					dic4.Add(6, (int) operationResponse.Parameters[36]);
					dic4.Add(7, (int) operationResponse.Parameters[37]);
					dic4.Add(8, (int) operationResponse.Parameters[38]);
					dic4.Add(9, (int) operationResponse.Parameters[39]);
					Hero.Myhero.m_CorrectNumberList.Add(3, dic4);
					Dictionary<int, int> dic5 = new Dictionary<int, int>();
					dic5.Add(0, (int) operationResponse.Parameters[40]);
					dic5.Add(1, (int) operationResponse.Parameters[41]);
					dic5.Add(2, (int) operationResponse.Parameters[42]);
					dic5.Add(3, (int) operationResponse.Parameters[43]);
					dic5.Add(4, (int) operationResponse.Parameters[44]);
					dic5.Add(5, (int) operationResponse.Parameters[45]);
					dic5.Add(6, (int) operationResponse.Parameters[46]);
					dic5.Add(7, (int) operationResponse.Parameters[47]);
					dic5.Add(8, (int) operationResponse.Parameters[48]);
					dic5.Add(9, (int) operationResponse.Parameters[49]);
					Hero.Myhero.m_CorrectNumberList.Add(4, dic5);
					Dictionary<int, int> dic6 = new Dictionary<int, int>();
					dic6.Add(0, (int) operationResponse.Parameters[60]);
					dic6.Add(1, (int) operationResponse.Parameters[61]);
					dic6.Add(2, (int) operationResponse.Parameters[62]);
					dic6.Add(3, (int) operationResponse.Parameters[63]);
					dic6.Add(4, (int) operationResponse.Parameters[64]);
					dic6.Add(5, (int) operationResponse.Parameters[65]);
					dic6.Add(6, (int) operationResponse.Parameters[66]);
					dic6.Add(7, (int) operationResponse.Parameters[67]);
					dic6.Add(8, (int) operationResponse.Parameters[68]);
					dic6.Add(9, (int) operationResponse.Parameters[69]);
					Hero.Myhero.m_CorrectNumberList.Add(5, dic6);
					Dictionary<int, int> dic7 = new Dictionary<int, int>();
					dic7.Add(0, (int) operationResponse.Parameters[50]);
					dic7.Add(1, (int) operationResponse.Parameters[51]);
					dic7.Add(2, (int) operationResponse.Parameters[52]);
					dic7.Add(3, (int) operationResponse.Parameters[53]);
					dic7.Add(4, (int) operationResponse.Parameters[54]);
					dic7.Add(5, (int) operationResponse.Parameters[55]);
					dic7.Add(6, (int) operationResponse.Parameters[56]);
					dic7.Add(7, (int) operationResponse.Parameters[57]);
					dic7.Add(8, (int) operationResponse.Parameters[58]);
					dic7.Add(9, (int) operationResponse.Parameters[59]);
					Hero.Myhero.m_CorrectNumberList.Add(6, dic7);

					// Normalizes each row left to right, using values already rewritten. A cell is
					// kept, with negatives raised to 0, only if the cell before it equals 10;
					// otherwise it becomes -1. Column 0 is never changed. For example, row
					// 10,10,4,7 keeps column 1 (10) and column 2 (4), sets column 3 to -1 because
					// 4 is not 10, and turns every later cell into -1.
					for (int i = 0; i < Hero.Myhero.m_CorrectNumberList.Count; i++)
					{
						for (int j = 1; j < Hero.Myhero.m_CorrectNumberList[i].Count; j++)
						{
							if (Hero.Myhero.m_CorrectNumberList[i][j - 1] == 10)
							{
								if (Hero.Myhero.m_CorrectNumberList[i][j] <= 0)
								{
									Hero.Myhero.m_CorrectNumberList[i][j] = 0;
								}
							}
							else
							{
								Hero.Myhero.m_CorrectNumberList[i][j] = -1;
							}
						}
					}

					// Values are appended to m_TixingUnlock; nothing here clears it first.
					Hero.Myhero.m_TixingUnlock.Add((int) operationResponse.Parameters[70]);
					Hero.Myhero.m_TixingUnlock.Add((int) operationResponse.Parameters[71]);
					Hero.Myhero.m_TixingUnlock.Add((int) operationResponse.Parameters[72]);
					Hero.Myhero.m_TixingUnlock.Add((int) operationResponse.Parameters[73]);
					Hero.Myhero.m_TixingUnlock.Add((int) operationResponse.Parameters[74]);
					Hero.Myhero.m_TixingUnlock.Add((int) operationResponse.Parameters[75]);
					Hero.Myhero.m_TixingUnlock.Add((int) operationResponse.Parameters[76]);

					for (int i = 0; i < Hero.Myhero.m_TixingUnlock.Count; i++)
					{
						Hero.Myhero.m_TixingUnlock[i] = 1;
					}

					Hero.Myhero.serverReturn();

					// Setting this flag stops RepeatingConnected from requesting the second role
					// data again.
					Hero.Myhero.m_GettedRoledata1 = true;
					if (UILoginControl.Instance)
					{
						UILoginControl.Instance.go();
					}
				}

				break;
			case (byte) CGOpCode.opc_ChangeRoleSP:
				if (operationResponse.ReturnCode == 0)
				{
					Hero.Myhero.m_SP = (int) operationResponse.Parameters[77];
				}
				break;
		}
	}

	/// <summary>
	/// Only Connect and Disconnect change the flag; any other status code leaves it as it was.
	/// </summary>
	public void OnStatusChanged(StatusCode statusCode)
	{
		switch (statusCode)
		{
			case StatusCode.Connect:
				this.ServerConnected = true;
				break;

			case StatusCode.Disconnect:
				this.ServerConnected = false;
				break;
		}
	}

	private bool m_nibiruJostickOnce = true;

	/// <summary>
	/// Checked every frame. The else-if chain forwards at most one key per frame, the earliest in
	/// the chain winning. Buttons 8 and 9 send an empty code, which matches no case but still uses
	/// up the debounce and can click a selected "logo" object.
	/// </summary>
	private void CommontJostickInputKeyCodeControl()
	{
		if (Input.GetKeyDown(KeyCode.Joystick1Button0))
		{
			NibiruJoystick("KEYCODE_BUTTON_A");
		}
		else if (Input.GetKeyDown(KeyCode.Joystick1Button1))
		{
			NibiruJoystick("KEYCODE_BUTTON_B");
		}
		else if (Input.GetKeyDown(KeyCode.Joystick1Button2))
		{
			NibiruJoystick("KEYCODE_BUTTON_X");
		}
		else if (Input.GetKeyDown(KeyCode.Joystick1Button3))
		{
			NibiruJoystick("KEYCODE_BUTTON_Y");
		}
		else if (Input.GetKeyDown(KeyCode.Return))
		{
			NibiruJoystick("KEYCODE_BUTTON_START");
		}
		else if (Input.GetKeyDown(KeyCode.Pause))
		{
			NibiruJoystick("KEYCODE_BUTTON_SELECT");
		}
		else if (Input.GetKeyDown(KeyCode.Joystick1Button12))
		{
			NibiruJoystick("KEYCODE_BUTTON_HOME");
		}
		else if (Input.GetKeyDown(KeyCode.LeftShift))
		{
			NibiruJoystick("KEYCODE_BUTTON_L1");
		}
		else if (Input.GetKeyDown(KeyCode.RightShift))
		{
			NibiruJoystick("KEYCODE_BUTTON_R1");
		}
		else if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			NibiruJoystick("KEYCODE_UP");
		}
		else if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			NibiruJoystick("KEYCODE_RIGHT");
		}
		else if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			NibiruJoystick("KEYCODE_LEFT");
		}
		else if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			NibiruJoystick("KEYCODE_DOWN");
		}
		else if (Input.GetKeyDown(KeyCode.Joystick1Button8))
		{
			NibiruJoystick(string.Empty);
		}
		else if (Input.GetKeyDown(KeyCode.Joystick1Button9))
		{
			NibiruJoystick(string.Empty);
		}
	}

	/// <summary>
	/// Reopens the debounce gate 0.1 seconds after an accepted key.
	/// </summary>
	private void NibiruJostickReturn()
	{
		this.CancelInvoke("NibiruJostickReturn");

		m_nibiruJostickOnce = true;
	}

	/// <summary>
	/// Public entry for key codes, which also handles L2, R2 and ENTER even though local polling
	/// never produces them. Keys arriving within 0.1 seconds of the last accepted one are dropped.
	/// Arrows and shoulder buttons become OnKey arrow notifications. B and SELECT call the escape
	/// handler. A, ENTER and START click the selected button. Y runs m_useitem in Game_Play, and X
	/// does nothing.
	/// </summary>
	public void NibiruJoystick(string m_keycode)
	{
		if (!m_nibiruJostickOnce)
		{
			return;
		}

		m_nibiruJostickOnce = false;
		Invoke("NibiruJostickReturn", 0.1f);

		// When the selected object is named "logo" and Hero.Myhero allows presses, any key clicks
		// it and the switch below is skipped.
		if (UICamera.selectedObject && Hero.Myhero.m_Canpress_xiaomi && UICamera.selectedObject.name == "logo")
		{
			// Requires a UIButton on the selected object; otherwise GetComponent returns null and
			// the call throws.
			UICamera.selectedObject.GetComponent<UIButton>().OnClick();
			return;
		}

		switch (m_keycode)
		{
			case "KEYCODE_BUTTON_L1":
			case "KEYCODE_BUTTON_L2":
			case "KEYCODE_LEFT":
				if (UICamera.selectedObject != null)
				{
					UICamera.Notify(UICamera.selectedObject, "OnKey", KeyCode.LeftArrow);
				}
				break;
			case "KEYCODE_BUTTON_R1":
			case "KEYCODE_BUTTON_R2":
			case "KEYCODE_RIGHT":
				if (UICamera.selectedObject != null)
				{
					UICamera.Notify(UICamera.selectedObject, "OnKey", KeyCode.RightArrow);
				}
				break;
			case "KEYCODE_UP":
				if (UICamera.selectedObject != null)
				{
					UICamera.Notify(UICamera.selectedObject, "OnKey", KeyCode.UpArrow);
				}
				break;
			case "KEYCODE_DOWN":
				if (UICamera.selectedObject != null)
				{
					UICamera.Notify(UICamera.selectedObject, "OnKey", KeyCode.DownArrow);
				}
				break;

			case "KEYCODE_BUTTON_B":
			case "KEYCODE_BUTTON_SELECT":
				if (GameControl.Instance)
				{
					GameControl.Instance.KeyEscapeDown();
				}
				break;

			case "KEYCODE_BUTTON_A":
			case "KEYCODE_BUTTON_ENTER":
			case "KEYCODE_BUTTON_START":
				if (UICamera.selectedObject && Hero.Myhero.m_Canpress_xiaomi)
				{
					UICamera.selectedObject.GetComponent<UIButton>().OnClick();
				}
				break;

			case "KEYCODE_BUTTON_X":

				break;

			case "KEYCODE_BUTTON_Y":
				if (Application.loadedLevelName == "Game_Play" && m_useitem != null)
				{
					m_useitem();
				}
				break;
		}
	}

	/// <summary>
	/// Unparsable input stores 0 as the connection value; the second flag records that an answer
	/// came back.
	/// </summary>
	public void NibiruJoyStickConnected(string m_str = "")
	{
		int tui = 0;
		int.TryParse(m_str, out tui);

		Hero.Myhero.m_JoystickConnected = tui;
		Hero.Myhero.m_NibiruReturn = true;
	}

	/// <summary>
	/// Asks the Android activity to check for a joystick, passing an empty argument.
	/// </summary>
	public void RequestJoystick()
	{
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.Call("CheckJoystick", string.Empty);
	}

	public void OnApplicationQuit()
	{
		this.peer.Disconnect();
	}

	/// <summary>
	/// Price recorded in analytics for each item ID; an unknown ID counts as 1.
	/// </summary>
	public int GetPrice(int m_id)
	{
		int price = 1;

		switch (m_id)
		{
			case 100:
				price = 1;
				break;
			case 101:
				price = 4;
				break;
			case 102:
				price = 6;
				break;

			case 200:
				price = 1;
				break;
			case 201:
				price = 3;
				break;
			case 202:
				price = 5;
				break;
			default:
				break;
		}

		return price;
	}

	/// <summary>
	/// Translates item IDs 100–102 and 200–202 to 229–234 in order; an unknown ID gives 229.
	/// </summary>
	private int SendTongFangItemID(int m_itemid)
	{
		int id = 229;
		if (m_itemid == 100)
		{
			id = 229;
		}
		else if (m_itemid == 101)
		{
			id = 230;
		}
		else if (m_itemid == 102)
		{
			id = 231;
		}
		else if (m_itemid == 200)
		{
			id = 232;
		}
		else if (m_itemid == 201)
		{
			id = 233;
		}
		else if (m_itemid == 202)
		{
			id = 234;
		}

		return id;
	}

	/// <summary>
	/// Reverse of SendTongFangItemID for 229–234, but an unknown ID gives 200, so the round trip
	/// does not hold for unknown values.
	/// </summary>
	private int GetTongFangItemID(int m_itemid)
	{
		int id = 200;
		if (m_itemid == 229)
		{
			id = 100;
		}
		else if (m_itemid == 230)
		{
			id = 101;
		}
		else if (m_itemid == 231)
		{
			id = 102;
		}
		else if (m_itemid == 232)
		{
			id = 200;
		}
		else if (m_itemid == 233)
		{
			id = 201;
		}
		else if (m_itemid == 234)
		{
			id = 202;
		}
		return id;
	}
}
