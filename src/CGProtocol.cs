/*
 * Declares the byte operation codes sent to the game server, and the base role-data location of
 * each question type, to which a level index is added.
 */
namespace CGProtocol
{
	//客户端与服务器 CGServer_xiaomi 的操作码
	public enum CGOpCode : byte
	{
		opc_Login = 1,
		/// <summary>
		/// The members without a value count up from 1, so opc_ReadMyRoleData0 is 2 and
		/// opc_TongjiDaoju is 16.
		/// </summary>
		opc_ReadMyRoleData0,
		opc_ReadMyRoleData1,
		opc_getRoleSP,
		opc_ChangeRoleSP,
		opc_ChangeRoleItem,		//使用道具
		opc_changeRoleItem,		//购买道具
		opc_SendBills,
		opc_SaveRoledata,
		opc_ModifyRoleData,
		opc_UnlockTixing,
		opc_refreshOfflineTime,
		opc_QuitGame,
		opc_TongjiRenshu,
		opc_TongjiTili,
		opc_TongjiDaoju,
	}

	//角色数据位置: 题型的第一关, 加上关卡序号即为该关的位置
	public enum roleDataLocate
	{
		Enjoy = 0,
		Encyclopedia = 10,
		Music = 20,
		History = 30,
		Game = 40,
		Sports = 50,
		Dongman = 60,
	}
}
