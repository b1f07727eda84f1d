/*
 * Wraps native sac.dll functions for product activation, deactivation, license checks and related
 * key handling. The private extern declarations are the raw entry points. The public wrappers of
 * the same names allocate fixed-size output buffers, cast the uint results to ReturnCode and
 * return an empty string when a call fails. Strings are marshaled as ANSI. ConnectionFlag names
 * the flags passed in, and ReturnCode names the codes that come back.
 */
using System.Security;
using System.Runtime.InteropServices;
using System.Text;
namespace garretra
{

public class sac
{
	const string DLLNAME = "sac.dll";
    /// <summary>
    /// The wrappers allocate one more character than each of these lengths, leaving room for a
    /// terminating null.
    /// </summary>
    const short m_nLenProductKey = 24;             // 製品キーのバッファ長
    const short m_nLenAuthenticationNumber = 24;   // 認証番号のバッファ長
    const short m_nLenLicenseKey = 28;             // ライセンスキーのバッファ長
    const short m_nLenDeactivationRequestKey = 44; // 無効化要求キーのバッファ長

	#region 関数の定義

	/// <summary>
	/// The wrapper passes the StringBuilder as the output buffer and its capacity as dwSize.
	/// </summary>
	[DllImport(DLLNAME, EntryPoint="Activate",CharSet=CharSet.Ansi)]
	static extern uint Activate(
            ushort wVendorCode,
            ushort wPackageCode,
            string strProductKey,
            string strAuthenticationNumber,
            uint dwSize,
            StringBuilder strLicenseKey,
            string strURLPath,
            uint dwConnectionFlag,
            string strConnectionParam,
            string strPackagePassword);
		           
	[DllImport(DLLNAME, EntryPoint="Deactivate",CharSet=CharSet.Ansi)]
	static extern uint Deactivate(
            ushort wVendorCode, 
            ushort wPackageCode, 
            string strProductKey, 
            string strAuthenticationNumber, 
            string strDeactivationKey, 
            string strURLPath,
            uint dwConnectionFlag,
            string strConnectionParam);

	/// <summary>
	/// Takes signed 16-bit vendor and package codes, unlike the other entry points; the public
	/// wrapper casts them from ushort.
	/// </summary>
	[DllImport(DLLNAME, EntryPoint="CheckLicense",CharSet=CharSet.Ansi)]
	static extern uint CheckLicense(
            short wVendorCode,
            short wPackageCode,
            string strProductKey,
            string strAuthenticationNumber,
            string strLicenseKey,
            ushort[] pwCookies);
            
	[DllImport(DLLNAME, EntryPoint="GetAuthenticationNumber",CharSet=CharSet.Ansi)]
	static extern bool GetAuthenticationNumber(
            uint dwSize,
            StringBuilder strAuthenticationNumber);

	[DllImport(DLLNAME, EntryPoint="GetDeactivationRequestKey",CharSet=CharSet.Ansi)]
	static extern bool GetDeactivationRequestKey(
            ushort wVendorCode,
            ushort wPackageCode,
            string strProductKey,
            uint dwSize,
            StringBuilder strDeactivationRequestKey,
            string strPackagePassword);

	[DllImport(DLLNAME, EntryPoint="MD5Hash",CharSet=CharSet.Ansi)]
	public static extern bool MD5Hash(
				byte[] lpbyte,
				uint dwSize,
				byte[] lpHash);

	/// <summary>
	/// pdwSize is passed by reference, so the native side can return a changed size to the caller.
	/// </summary>
	[DllImport(DLLNAME, EntryPoint="Encrypt",CharSet=CharSet.Ansi)]
	public static extern uint Encrypt(
				byte[] lpbyte,
				string strKey,
				ref uint pdwSize,
				uint dwLen);

	[DllImport(DLLNAME, EntryPoint="Decrypt",CharSet=CharSet.Ansi)]
	public static extern uint Decrypt(
				byte[] lpbyte,
				string strKey,
				ref uint pdwSize);

	[DllImport(DLLNAME, EntryPoint="IsProductKeyValid",CharSet=CharSet.Ansi)]
	public static extern bool IsProductKeyValid(
				string strProductKey);

	#endregion

	#region ラッパー関数

	public static ReturnCode Activate(
            ushort wVendorCode,
            ushort wPackageCode,
            string strProductKey,
            string strAuthenticationNumber,
            string strPackagePassword,
            out string strLicenseKey,
            string strURLPath,
            ConnectionFlag cf,
            string strConnectionParam)
	{
		// Capacity is 28 + 1 = 29, and that same value is passed as the buffer size.
		StringBuilder sb = new StringBuilder( m_nLenLicenseKey + 1 );
		ReturnCode ret = (ReturnCode)Activate( wVendorCode, wPackageCode, strProductKey, strAuthenticationNumber,
			(uint)sb.Capacity, sb, strURLPath, (uint)cf, strConnectionParam, strPackagePassword );
		// Codes above ERROR_START count as failure and leave the key empty. Success codes such as
		// OK_ACTIVATED_OR_DEACTIVATED (1) are far below it.
		if ( (uint)ret > (uint)ReturnCode.ERROR_START )
			strLicenseKey = "";
		else
			strLicenseKey = sb.ToString();
		return ret;
	}

	public static ReturnCode Deactivate(
            ushort wVendorCode,
            ushort wPackageCode,
            string strProductKey,
            string strAuthenticationNumber,
            string strPackagePassword,
            string strURLPath,
            ConnectionFlag cf,
            string strConnectionParam)
	{
		// The arguments are forwarded positionally and the result is only cast; there is no output
		// buffer to read.
		return (ReturnCode)Deactivate( wVendorCode, wPackageCode, strProductKey, strAuthenticationNumber,
			strPackagePassword, strURLPath, (uint)cf, strConnectionParam );
	}

	public static ReturnCode CheckLicense(
            ushort wVendorCode,
            ushort wPackageCode,
            string strProductKey,
            string strAuthenticationNumber,
            string strLicenseKey,
            ushort[] pwCookies)
	{
		// The casts keep the same 16 bits, so a code above 32767 reaches the native side as a
		// negative short with an identical bit pattern.
		return (ReturnCode)CheckLicense( (short)wVendorCode, (short)wPackageCode, strProductKey,
			strAuthenticationNumber, strLicenseKey, pwCookies );
	}

	public static bool GetAuthenticationNumber(out string strAuthenticationNumber)
	{
		// Capacity is 24 + 1 = 25. On false the out value is an empty string rather than whatever
		// the buffer holds.
		StringBuilder sb = new StringBuilder( m_nLenAuthenticationNumber + 1 );
		bool ret = GetAuthenticationNumber( (uint)sb.Capacity, sb );
		if ( ret )
			strAuthenticationNumber = sb.ToString();
		else
			strAuthenticationNumber = "";
		return ret;
	}

	public static bool GetDeactivationRequestKey(
            ushort wVendorCode,
            ushort wPackageCode,
            string strPackagePassword,
            string strProductKey,
            out string strDeactivationRequestKey)
	{
		StringBuilder sb = new StringBuilder( m_nLenDeactivationRequestKey + 1 );
		// The wrapper takes the password before the product key but passes them in native order:
		// product key, buffer size, buffer, then password. Capacity is 44 + 1 = 45.
		bool ret = GetDeactivationRequestKey( wVendorCode, wPackageCode, strProductKey, (uint)sb.Capacity, sb, strPackagePassword );
		if ( ret )
			strDeactivationRequestKey = sb.ToString();
		else
			strDeactivationRequestKey = "";
		return ret;
	}

	#endregion

	#region 列挙型 : ConnectionFlag : 接続フラグ
	/// <summary>
	/// Each value is a single bit, so flags can be combined with | before being cast to the uint
	/// connection parameter.
	/// </summary>
	public enum ConnectionFlag : uint
	{
	    CONNECTION_DEFAULT		 = 0x00000000,	// Default
		CONNECTION_INTERACTION	 = 0x00000001,
		CONNECTION_AUTOHANGUP	 = 0x00000002,
		CONNECTION_MANUALLY		 = 0x00000004
	}
	#endregion

	#region 列挙型 :ReturnCode : 通信サーバからの返却戻り値
	/// <summary>
	/// Error codes have the high bit set, which is why the Activate wrapper compares against
	/// ERROR_START. Some names share a value: the Activate and Deactivate codes from 0x88390002 to
	/// 0x88390004 coincide, and LICENSE_INVALID equals ERROR_START. A cast result therefore cannot
	/// tell them apart, and ToString may show either name.
	/// </summary>
	public enum ReturnCode : uint
	{
	    /////////////////////////////
		// ローカル戻り値
		/////////////////////////////
	    ERROR_PARAMETER	     =	0x80000001,	// Parameter Error
		ERROR_MEMORY_NOTENOUGH   = 0x80000002,
		ERROR_INTERNET_CONNECTION=	0x80000003,
		ERROR_INTERNET_OPEN		 = 0x80000004,
		ERROR_INTERNET_OFFLINE	 = 0x80000005,
		ERROR_INTERNET_OPENURL	 = 0x80000006,
		ERROR_INTERNET_READFILE	 = 0x80000007,
		ERROR_SERVER_APPLICATION =	0x8000000a,
		ERROR_SERVER_APPLICATION_CMD =	0x8000000b,

		////////////////////////////////////////////
		// 共通エラー
		////////////////////////////////////////////
		// システムエラー
		ERROR_SERVER_UNEXPECTED       = 0x88380000,
		// ベンダーID不一致
		ERROR_SERVER_INVALID_VPID     = 0x88380001,
		// プロダクトキー認証失敗
		ERROR_SERVER_INVALID_PRODUCTKEY = 0x88380002,
		// プロダクトキー/ベンダーコードが一致しない
		ERROR_SERVER_NOMATCHED_VPID     = 0x88380003,
		// 認証番号不正
		ERROR_SERVER_INVALID_AUTHNUM    = 0x88380004,
		// ライセンス情報取得失敗
		ERROR_SERVER_ERROR_GETLICINFO   = 0x88380005,
		// dll側へのライセンスキー設定失敗
		ERROR_SERVER_ERROR_GETLICKEY    = 0x88380006,
		////////////////////////////////////////////
		// 製品別エラー
		////////////////////////////////////////////
		// Activate関連
		////////////////////////////////////////////
		// プロダクトキーが不正
		ERROR_SERVER_SPACTIVATE_PARAM       = 0x88390002,
		// プロダクトキーに設定されているアクティベート回数を超えた。
		ERROR_SERVER_SPACTIVATE_DENY        = 0x88390003,
		// ライセンスが同じ製品中に収録されている。ロック対象に収録されているライセンスがアクティベート中
		ERROR_SERVER_SPACTIVATE_LICUSED     = 0x88390004,
		////////////////////////////////////////////
		// Deactivate関連
		////////////////////////////////////////////
		// プロダクトキー不一致
		ERROR_SERVER_SPDEACTIVATE_PARAM    = 0x88390002,
		// プロダクトキーに設定されているアクティベート回数を超えた。
		ERROR_SERVER_SPDEACTIVATE_DENY     = 0x88390003,
		// 不正なＭＩＤ
		ERROR_SERVER_SPDEACTIVATE_MID      = 0x88390004,

		OK_ACTIVATED_OR_DEACTIVATED	         = 0x00000001, // アクティベートor無効化が正常に終了した
		OK_ALREADY_ACTIVATED_OR_DEACTIVATED  = 0x00000002, // 既にアクティベート済みor無効化済み

		LICENSE_INVALID	            = 0x80000000, // プロダクトキー不一致、既に無効化されているアクティベーションキー
		/// <summary>
		/// These two license codes are single bits well below the error range.
		/// </summary>
		LICENSE_FULLFUNCTION        = 0x00008000,
		LICENSE_EXPIRED             = 0x00004000,

		ERROR_START				    = 0x80000000  // Error Start
	}
	#endregion
}
}
