/*
 * Lists Windows releases as named enum values, each annotated with its major.minor version number
 * and its product type, workstation or server.
 */
using System;
namespace SystemInfo
{

/// <summary>
/// Enums used to define Windows versions. 
/// Source: http://msdn.microsoft.com/en-us/library/ms724429(VS.85).aspx
/// </summary>
public enum WindowsVersion
{
	/// <summary>
	/// Unknown is the first member, so it is value 0 and the default that an unassigned field of
	/// this type holds.
	/// </summary>
	Unknown,
	Windows95,             //  4.0 Product Type: Workstation
	Windows95OSR2,         //  4.0 Product Type: Workstation
	Windows98,             //  4.10 Product Type: Workstation
	Windows98SE,           //  4.10 Product Type: Workstation
	WindowsMillennium,     //  4.90 Product Type: Workstation
	WindowsNT351,          //  3.51 Product Type: Workstation
	WindowsNT40,           //  4.0 Product Type: Workstation
	WindowsNT40Server,     //  4.0 Product Type: Server
	Windows2000,           //  5.0 Product Type: Workstation
	WindowsXP,             //  5.1 Product Type: Workstation
	/// <summary>
	/// Five members share version 5.2, so the version number alone does not tell them apart.
	/// </summary>
	WindowsXPProfessionalx64, // 5.2 Product Type: Workstation
	WindowsHomeServer,     //  5.2 Product Type: Server
	WindowsServer2003,     //  5.2 Product Type: Server
	WindowsServer2003R2,   //  5.2 Product Type: Server
	WindowsVista,          //  6.0 Product Type: Workstation
	WindowsServer2008,     //  6.0 Product Type: Server
	WindowsServer2008R2,   //  6.1 Product Type: Server // 6.1 Workstation
	Windows7,              //  6.1 Product Type: Workstation
}
}
