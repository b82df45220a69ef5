// Stand-in for Extensibility.dll: the interface an Office COM add-in implements, which the host calls
// (OnConnection, OnStartupComplete, OnBeginShutdown, OnDisconnection), with the enum values a host passes.
using System;

namespace Extensibility
{
	public enum ext_ConnectMode { ext_cm_Startup = 1 }

	public enum ext_DisconnectMode { ext_dm_HostShutdown = 0 }

	public interface IDTExtensibility2
	{
		void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);
		void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);
		void OnAddInsUpdate(ref Array custom);
		void OnStartupComplete(ref Array custom);
		void OnBeginShutdown(ref Array custom);
	}
}
