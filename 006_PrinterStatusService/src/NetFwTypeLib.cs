/*
 * Declares only as much of the Windows Firewall COM interfaces as is needed to add and remove an
 * inbound blocking rule. Since each interface is dispatch-only, members are bound by name at call
 * time. Their names must therefore match the firewall's exactly, while their order here does not
 * matter. The GUIDs must be the firewall's own interface IDs.
 */
using System.Runtime.InteropServices;

// The Windows Firewall COM interfaces, as far as SelectData.PortBlockEnable uses them; calls go
// through IDispatch by name.
namespace NetFwTypeLib
{
    [ComImport, Guid("98325047-C671-4174-8D81-DEFCD3F03186"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwPolicy2
    {
        INetFwRules Rules { get; }
    }

    [ComImport, Guid("9C4C6277-5027-441E-AFAE-CA1F542DA009"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwRules
    {
        void Add(INetFwRule rule);
        void Remove(string name);
    }

    [ComImport, Guid("AF230D27-BABA-4E42-ACED-F524F22CFCE2"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFwRule
    {
        string Name { get; set; }
        int Protocol { get; set; }
        string LocalPorts { get; set; }
        string RemoteAddresses { get; set; }
        NET_FW_RULE_DIRECTION_ Direction { get; set; }
        bool Enabled { get; set; }
        NET_FW_ACTION_ Action { get; set; }
    }

    /// <summary>
    /// Only the values in use are declared, and they pass to the firewall as plain integers.
    /// </summary>
    public enum NET_FW_ACTION_ { NET_FW_ACTION_BLOCK = 0 }

    public enum NET_FW_RULE_DIRECTION_ { NET_FW_RULE_DIR_IN = 1 }
}
