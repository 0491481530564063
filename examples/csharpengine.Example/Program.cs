// The engine's example: makes each call of iwrapperAmiAPI once and prints its answer and each notice.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using system.ZalsaTix;
using system.ZalsaTix.controllers;

iwrapperAmiAPI amiAPI = new wrapperAmiAPI();
string result = "";
// The notify callback fills this, so it holds the latest parsed notice, or null until one arrives.
msg notice = null;

wrapperAmiAPI.AmiAPINotify_Callback notify = (code, message) =>
{
    Console.WriteLine($"  notify {code}: {message}");
    xmlparser.parseXmlMsg(message, ref notice);
};
wrapperAmiAPI.AmiAPILog_Callback log = (fmt, args) =>
{
    int slot = 0;
    // Expands %d, %u and %s from the format by reading one pointer-sized slot from args per
    // placeholder, in order; %s reads a string, while %u and %d cut the slot to 32 bits.
    Console.WriteLine("  log: " + Regex.Replace(Marshal.PtrToStringAnsi(fmt), "%[dus]", m =>
    {
        nint value = Marshal.ReadIntPtr(args, IntPtr.Size * slot++);
        return m.Value == "%s" ? Marshal.PtrToStringAnsi(value) : m.Value == "%u" ? ((uint)value).ToString() : ((int)value).ToString();
    }));
};

// result is the shared ref string that each call overwrites, so Print shows the answer of the call
// just made.
void Print(string call, int code) => Console.WriteLine($"{call}: {code} {result}");

string Xml(msg message)
{
    using StringWriter writer = new StringWriter();
    // Unlike XmlTools, this keeps the XML declaration and the default namespaces.
    new XmlSerializer(typeof(msg)).Serialize(writer, message);
    return writer.ToString();
}

Console.WriteLine("API_GetVersion: " + amiAPI.API_GetVersion());
amiAPI.API_SetNotifyCallback(notify);
amiAPI.API_SetLogCallback(log);
Print("API_ReaderInit", amiAPI.API_ReaderInit("LOGO", "SpringCard", ref result));
Print("API_SAMInit", amiAPI.API_SAMInit("AMICBKSAM", "CIRA", ref result));
Print("API_SetCommand", amiAPI.API_SetCommand(Xml(new msg { config = new msgConfig { app_id = 1, provider = 91 } }), ref result));

Print("API_CardDump", amiAPI.API_CardDump(91, ref result));
Console.WriteLine("API_Exectute: " + amiAPI.API_Exectute());
// The dump comes from the latest notice; null-conditional access leaves it null when no notice has
// arrived.
msgTask_complete dumped = notice?.task_complete;

Print("API_CardRead", amiAPI.API_CardRead(ref result));
Console.WriteLine("API_Exectute: " + amiAPI.API_Exectute());

// Without a dump, chip 0 and a null dump string are passed on.
Print("API_CardDecodeDump", amiAPI.API_CardDecodeDump((uint)(dumped?.card?.chip_low ?? 0), 91, dumped?.dump, ref result));
msgVirtual_reload reload = new msgVirtual_reload { provider = 91, providerSpecified = true, dump = dumped?.dump };
Print("API_VirtualReload", amiAPI.API_VirtualReload(Xml(new msg { virtual_reload = reload }), ref result));

amiAPI.API_Cancel();
Console.WriteLine("API_Cancel");
Print("API_ReaderClose", amiAPI.API_ReaderClose("LOGO", ref result));
