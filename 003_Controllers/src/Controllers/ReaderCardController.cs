/*
 * Exposes HTTP endpoints that drive a card reader through a native API wrapper: configuring a
 * point of sale, reading a card dump and writing a dump back. Each endpoint holds one static lock
 * and brings the reader up on demand through InitReader. InitReader picks a reader library and
 * port from configuration, registers the AsyncNotify and APILogNotify callbacks through the
 * injected service and starts the SAM for one network. Commands go out as XML built from msg
 * objects, and read and write outcomes come back as task_complete notices that AsyncNotify parses
 * into static fields. CardRead and CardWrite read those fields right after API_Exectute returns,
 * so they depend on the notices having arrived by then.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using system.ZalsaTix;
using system.ZalsaTix.datamodel.enums;
using WorkerBusWayService.DataControllers;
using WorkerBusWayService.Dtos;
using WorkerBusWayService.Dtos.ReaderDto;
using WorkerBusWayService.LoadFunctions;
using Console = System.Console;


namespace WorkerBusWayService.Controllers
{
    [ApiController]
    public class ReaderCardController : ControllerBase
    {

        /// <summary>
        /// Reader readiness lives in StateOfReader on this service rather than on the controller,
        /// since ASP.NET Core builds a new controller for each request and instance fields here do
        /// not carry over.
        /// </summary>
        private readonly ICardReaderService _cardService;

        /// <summary>
        /// Commands, dumps and execution go through this static wrapper, while reader start-up in
        /// InitReader goes through _cardService.AmiAPI instead.
        /// </summary>
        private static iwrapperAmiAPI? amiAPI = new wrapperAmiAPI();
        private static icommonTools cmnTools = new commonTools();
        private static int m_LastTransactionId = 0;

        /// <summary>
        /// Overwritten by InitReader with the parsed reader status and by every AsyncNotify call;
        /// SetCommand and CardWrite declare locals of the same name that hide it.
        /// </summary>
        private static msg xmlMsg = new msg();
        // The reader and the fields that its notices fill serve one request at a time.
        private static readonly object cardLock = new object();
        private readonly IConfiguration _configuration;
        private int shiftStarted = 0;

        //Variables of msgs
        private static string readerLog = "";

        /// <summary>
        /// Filled only by AsyncNotify when a dump notice reports a non-negative result; CardRead
        /// treats an empty chip, network or provider as a failed read.
        /// </summary>
        private static string m_DumpChip = "";
        private static string m_DumpSN = "";
        private static string m_DumpNetwork = "";
        private static string m_DumpProvider = "";
        private static string m_DumpInfo = "";
        /// <summary>
        /// Set by InitReader from the last device in the reader status and by dump notices;
        /// CardRead returns the description as its error text on a failed read.
        /// </summary>
        private static string SalesResultID = "";
        private static string SalesResultDsc = "";
        /// <summary>
        /// Filled by restore notices; CardWrite reads a leading minus sign in the ID as failure.
        /// </summary>
        private static string m_DetailsResultID = "";
        private static string m_DetailsResultDsc = "";

        public static string DumpChip => m_DumpChip;
        public static string DumpSN => m_DumpSN;
        public static string DumpNetwork => m_DumpNetwork;
        public static string DumpProvider => m_DumpProvider;
        public static string DumpInfo => m_DumpInfo;

        public ReaderCardController(IConfiguration configuration, ICardReaderService cardService)

        {
            _configuration = configuration;
            _cardService = cardService;
        }

        /// <summary>
        /// Sends a config message carrying PosId as app_id and CompanyId as provider, and returns
        /// the key from the config reply.
        /// </summary>
        [HttpPost("SetCommand")]
        public SetCommandResponse SetCommand([FromBody] SetCommandRequest request)
        {
            // The lock's body is the whole try statement, so every return below, the error returns
            // included, happens while cardLock is held.
            lock (cardLock)
            try
            {
                // InitReader's return value is not used here; only StateOfReader decides whether
                // to go on, so an exception or a still-false flag ends the request with an error
                // response.
                if (_cardService.StateOfReader == false)
                {
                    try
                    {
                        InitReader(request);

                        if (!_cardService.StateOfReader)
                        {
                            return new SetCommandResponse
                            {
                                Success = false,
                                ErrorMessage = "Reader initialization failed."
                            };
                        }
                    }
                    catch (Exception ex)
                    {
                        return new SetCommandResponse
                        {
                            Success = false,
                            ErrorMessage = "Reader initialization error: " + ex.Message
                        };
                    }
                }

                string m_sCmdSrc = String.Empty;
                string m_sCmdRpl = String.Empty;
                int res = -45;

                msg xmlMsgRes = null;

                msgConfig config = new msgConfig
                {
                    app_id = request.PosId,
                    provider = request.CompanyId
                };

                // This local hides the static xmlMsg, so building the command leaves the message
                // AsyncNotify last stored untouched.
                msg xmlMsg = new msg
                {
                    config = config
                };

                try
                {
                    // Serializes the message into the XML text the native API takes; a failure
                    // here gets its own error text instead of reaching the outer catch.
                    m_sCmdSrc = XmlTools.CleanXmlAmiAPI(xmlMsg);
                }
                catch (Exception ex)
                {
                    return new SetCommandResponse
                    {
                        Success = false,
                        ErrorMessage = "SetCommand - CleanXmlAmiAPI error: " + ex.Message
                    };
                }

                // The native call fills m_sCmdRpl through the ref argument; a negative return is a
                // failure and its code goes into the error message.
                res = amiAPI.API_SetCommand(m_sCmdSrc, ref m_sCmdRpl);

                if (res < 0)
                {
                    return new SetCommandResponse
                    {
                        Success = false,
                        ErrorMessage = "SetCommand error: " + res
                    };
                }

                // If the reply has no config_reply element, reading key throws and the outer catch
                // turns it into a "SetCommand error" response.
                xmlMsgRes = XmlTools.ConvertToXmlAPI(m_sCmdRpl);

                return new SetCommandResponse
                {
                    Success = true,
                    PosKey = xmlMsgRes.config_reply.key
                };
            }
            catch (Exception ex)
            {
                return new SetCommandResponse
                {
                    Success = false,
                    ErrorMessage = "SetCommand error: " + ex.Message
                };
            }

        }

        /// <summary>
        /// Returns true only when the reader gave a non-empty status and SAM start-up returned
        /// text; the locked endpoints call it directly and then check StateOfReader.
        /// </summary>
        [HttpPost("InitReader")]
        public bool InitReader(BaseRequest request)
        {
            string readerLib = String.Empty;
            string readerPort = String.Empty;
            string readerStatus = String.Empty;
            string samStatus = string.Empty;

            // Settings are tested in order and the first match wins. With LoGo "0" and ASK "3" the
            // port is \\.\3,115200; with ASK "0" and amiLEITORA "4" it is \\.\COM4,115200, since
            // only the amiLEITORA value gets a COM prefix. When both are "0" the LOGO library
            // opens the SpringCard port.
            if (_configuration["AppSettings:LoGo"] == "1")
            {
                readerLib = "LOGO";
                readerPort = "LoGO";
            }
            else if (_configuration["AppSettings:ASK"] != "0")
            {
                readerLib = "ASK";
                readerPort = "\\\\.\\" + _configuration["AppSettings:ASK"] + ",115200";

            }
            else if (_configuration["AppSettings:amiLEITORA"] != "0")
            {
                readerLib = "AMI_LEITORA";
                readerPort = "\\\\.\\COM" + _configuration["AppSettings:amiLEITORA"] + ",115200";
            }
            else
            {
                readerLib = "LOGO";
                readerPort = "SpringCard";
            }

            // The callbacks are registered before the reader starts, so notices from start-up and
            // from later commands land in this class's static fields.
            _cardService.EnsureInitialized(AsyncNotify, APILogNotify);

            // An empty status string means start-up failed; any text marks the reader as up.
            if (!_cardService.StateOfReader)
            {
                _cardService.AmiAPI.API_ReaderInit(readerLib, readerPort, ref readerStatus);
                _cardService.StateOfReader = readerStatus != "";
            }

            Console.WriteLine(readerStatus);

            if (readerStatus == "")
                return false;

            // SamInit returns an empty string for every company other than EMP_CIRA, so for those
            // companies this method returns false at this point.
            samStatus = SamInit(request);

            if (string.IsNullOrEmpty(samStatus))
                return false;

            // Each device in the status XML is appended to readerLog, and SalesResultID and
            // SalesResultDsc end up holding the result and version of the last device listed.
            XmlSerializer x = new XmlSerializer(typeof(msg));
            using (TextReader tr = new StringReader(readerStatus))
            {
                xmlMsg = (msg)x.Deserialize(tr);
                if (xmlMsg.devices != null)
                    if (xmlMsg.devices.Length != 0)
                        foreach (msgDevice dev in xmlMsg.devices)
                        {
                            readerLog = readerLog + "\"TYPE\": " + dev.type + " - \"RESULT\": " + dev.result + " - \"VERSION\": " + dev.version;

                            SalesResultID = dev.result.ToString();
                            SalesResultDsc = dev.version.ToString();
                        }
            }

            _cardService.StateOfReader = true;

            return true;
        }

        [HttpPost("CardRead")]
        public CardReadResponse CardRead([FromBody] BaseRequest request)
        {
            // Same lock-around-try arrangement as SetCommand.
            lock (cardLock)
            try
            {
                if (_cardService.StateOfReader == false)
                {
                    try
                    {
                        InitReader(request);

                        if (!_cardService.StateOfReader)
                        {
                            return new CardReadResponse
                            {
                                Success = false,
                                ErrorMessage = "Reader initialization failed."
                            };
                        }
                    }
                    catch (Exception ex)
                    {
                        return new CardReadResponse
                        {
                            Success = false,
                            ErrorMessage = "Reader initialization error: " + ex.Message
                        };
                    }
                }

                string resultInit = string.Empty;
                // A CompanyId that does not convert to an unsigned 32-bit number throws and is
                // reported by the outer catch as a "CardRead error".
                uint companyId = Convert.ToUInt32(request.CompanyId);

                // The dump is requested with the company id and then API_Exectute is called; the
                // code takes the outcome from the fields AsyncNotify fills, not from resultInit.
                amiAPI.API_CardDump(companyId, ref resultInit);
                amiAPI.API_Exectute();

                // On failure the error text is whatever SalesResultDsc holds: a notice
                // description, the reader version from InitReader, or an earlier value.
                if (DumpChip == "" || DumpNetwork == "" || DumpProvider == "" || DumpInfo == null)
                {
                    return new CardReadResponse
                    {
                        Success = false,
                        ErrorMessage = SalesResultDsc
                    };
                }

                // The dump fields hold decimal text written by AsyncNotify, so they convert back
                // to numbers here; a non-numeric value throws into the outer catch.
                var successResponse = new CardReadResponse
                {
                    Success = true,
                    Chip = Convert.ToInt64(DumpChip),
                    Network = Convert.ToInt64(DumpNetwork),
                    Provider = Convert.ToInt64(DumpProvider),
                    Dump = DumpInfo
                };

                // Clears the notice fields only after a successful read, once the response holds
                // their values; failed reads leave them as they were.
                CleanVariables();

                return successResponse;
            }
            catch (Exception ex)
            {
                return new CardReadResponse
                {
                    Success = false,
                    ErrorMessage = "CardRead error: " + ex.Message
                };
            }
        }

        /// <summary>
        /// Builds a restore message from the request's chip, network, provider and dump, sends and
        /// runs it, then judges the outcome from the restore notice.
        /// </summary>
        [HttpPost("CardWrite")]
        public CardWriteResponse CardWrite([FromBody] CardWriteRequest request)
        {
            lock (cardLock)
            try
            {
                string restoreResult;

                if (_cardService.StateOfReader == false)
                {
                    try
                    {
                        InitReader(request);

                        if (!_cardService.StateOfReader)
                        {
                            return new CardWriteResponse
                            {
                                Success = false,
                                ErrorMessage = "Reader initialization failed."
                            };
                        }
                    }
                    catch (Exception ex)
                    {
                        return new CardWriteResponse
                        {
                            Success = false,
                            ErrorMessage = "Reader initialization error: " + ex.Message
                        };
                    }
                }

                restoreResult = string.Empty;

                // Network and provider go through Convert.ToSByte, so values outside -128 to 127,
                // such as 200, throw OverflowException and end in the outer catch. The Specified
                // flags make XmlSerializer emit the optional elements; the serial number is left
                // out.
                msgRestoreCard restoreCard = new msgRestoreCard
                {
                    chip_low = Convert.ToUInt32(request.Chip),
                    chip_lowSpecified = true,
                    network_id = Convert.ToSByte(request.Network),
                    network_idSpecified = true,
                    provider = Convert.ToSByte(request.Provider),
                    providerSpecified = true,
                    snSpecified = false
                };

                msgRestore Restore = new msgRestore
                {
                    card = restoreCard,
                    dump = request.Dump
                };

                msg xmlMsg = new msg
                {
                    restore = Restore
                };

                string resultCmdCleanSrc = XmlTools.CleanXmlAmiAPI(xmlMsg);
                // A negative return means the command was refused; its code is returned as
                // ResultId and API_Exectute is not called.
                int restoreCmdResult = amiAPI.API_SetCommand(resultCmdCleanSrc, ref restoreResult);

                if (restoreCmdResult < 0)
                {
                    return new CardWriteResponse
                    {
                        Success = false,
                        ErrorMessage = "Is not possible to Write Card",
                        ResultId = restoreCmdResult.ToString()
                    };
                }

                try
                {
                    // Only ExecutionEngineException gets this response; any other exception from
                    // the call goes to the outer catch, which uses the same message prefix.
                    amiAPI.API_Exectute();
                }
                catch (ExecutionEngineException ex)
                {
                    return new CardWriteResponse
                    {
                        Success = false,
                        ErrorMessage = "Is not possible to Write Card " + ex?.ToString()
                    };
                }

                // The restore notice stores its numeric result as text, so a leading minus sign
                // marks a negative result.
                if (m_DetailsResultID.StartsWith("-"))
                {
                    return new CardWriteResponse
                    {
                        Success = false,
                        ErrorMessage = m_DetailsResultDsc,
                        ResultId = m_DetailsResultID
                    };
                }

                // Dump carries the reply text from the SetCommand call, not data from the notice.
                return new CardWriteResponse
                {
                    Success = true,
                    Dump = restoreResult,
                    ResultId = m_DetailsResultID
                };
            }
            catch (Exception ex)
            {
                return new CardWriteResponse
                {
                    Success = false,
                    ErrorMessage = "Is not possible to Write Card " + ex?.ToString()
                };
            }
        }

        /// <summary>
        /// Resets the shared notice fields to empty and the transaction id to zero; CardRead calls
        /// it after a successful read.
        /// </summary>
        public static void CleanVariables()
        {
            readerLog = string.Empty;
            SalesResultID = string.Empty;
            SalesResultDsc = string.Empty;
            m_DetailsResultID = string.Empty;
            m_DetailsResultDsc = string.Empty;
            m_DumpNetwork = string.Empty;
            m_DumpInfo = string.Empty;
            m_DumpProvider = string.Empty;
            m_LastTransactionId = 0;
        }

        /// <summary>
        /// Native callback that receives a result and an XML message. Only messages with a
        /// task_complete element are handled, and only of type dump or restore; anything else
        /// leaves every field unchanged.
        /// </summary>
        private static void AsyncNotify(int in_result, string msg_input)
        {
            XmlSerializer x = new XmlSerializer(typeof(msg));
            using (TextReader tr = new StringReader(msg_input))
            {
                xmlMsg = (msg)x.Deserialize(tr);
                if (xmlMsg.task_complete != null)
                {

                    if (xmlMsg.task_complete.type == "dump")
                    {
                        if (xmlMsg.task_complete.result >= 0)
                        {
                            readerLog = readerLog + "Chip Number: " + xmlMsg.task_complete.card.chip_low.ToString() + "\n";
                            readerLog = readerLog + "Network: " + xmlMsg.task_complete.card.network_id.ToString() + "\n";
                            readerLog = readerLog + "Provider: " + xmlMsg.task_complete.card.provider.ToString() + "\n";
                            readerLog = readerLog + "Dump: " + xmlMsg.task_complete.dump.ToString() + "\n";

                            // A provider of zero falls back to the network id: network 5 with
                            // provider 0 gives m_DumpProvider "5".
                            m_DumpChip = xmlMsg.task_complete.card.chip_low.ToString();
                            m_DumpSN = xmlMsg.task_complete.card.sn.ToString();
                            m_DumpNetwork = xmlMsg.task_complete.card.network_id.ToString();
                            if (xmlMsg.task_complete.card.provider == 0)
                                m_DumpProvider = DumpNetwork;
                            else
                                m_DumpProvider = xmlMsg.task_complete.card.provider.ToString();
                            m_DumpInfo = xmlMsg.task_complete.dump.ToString();

                            SalesResultID = xmlMsg.task_complete.result.ToString();
                            SalesResultDsc = "Card read correctly";
                        }
                        else
                        {
                            // Two failure codes get their own descriptions; any other negative
                            // result keeps whatever SalesResultDsc held before.
                            SalesResultID = xmlMsg.task_complete.result.ToString();
                            if (xmlMsg.task_complete.result == -3997)
                            {
                                SalesResultDsc = "Card not detected!";
                            }
                            if (xmlMsg.task_complete.result == -3996)
                            {
                                SalesResultDsc = "DETECT_WRONG_CARD!";
                            }
                        }
                    }
                    else if (xmlMsg.task_complete.type == "restore")
                    {
                        // The ID is stored for every restore notice, and the description follows
                        // its sign.
                        m_DetailsResultID = xmlMsg.task_complete.result.ToString();
                        if (xmlMsg.task_complete.result >= 0)
                        {
                            m_DetailsResultDsc = "Write card successfully";
                        }
                        else
                        {
                            m_DetailsResultDsc = "Write card NOT successfully";

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Native log callback that expands a printf-style format. It copies 100 pointer-sized
        /// argument slots and walks the format: %d prints the slot's value as a number, %u reads it
        /// through IntPtrToUInt32, and %s reads an ANSI string at that address, each using one
        /// slot. Other characters are copied, so "rc=%d" with a first slot of 5 gives "rc=5".
        /// </summary>
        private static void APILogNotify(IntPtr fmtAux, IntPtr argsAddress)
        {
            string str = null;
            int MAX_FMTSIZE = 100;
            IntPtr[] ptr = new IntPtr[MAX_FMTSIZE];

            Marshal.Copy(argsAddress, ptr, 0, MAX_FMTSIZE);
            string format = cmnTools.IntPtrToString(fmtAux);
            int x = 0;
            for (int i = 0; i < format.Length; i++)
            {
                if (format[i] == '%')
                {
                    // For any other letter after '%' nothing is appended and no slot is used, so
                    // "%x" prints just "x".
                    switch (format[i + 1])
                    {
                        case 'd':
                            str += ptr[x].ToString(); x++; i++;
                            break;
                        case 'u':
                            str += cmnTools.IntPtrToUInt32(ptr[x]).ToString(); x++; i++;
                            break;
                        case 's':
                            str += Marshal.PtrToStringAnsi(ptr[x]); x++; i++;
                            break;
                    }
                }
                else
                    str += format[i];
            }

            // Every message is printed to the console with an "Error: " prefix, whatever its
            // content.
            Console.WriteLine("Error: " + str + Environment.NewLine);
        }

        /// <summary>
        /// Starts the SAM only when CompanyId matches eNetworks.EMP_CIRA; otherwise no call is made
        /// and an empty string comes back. The result is whatever text the API writes into
        /// sSamResult.
        /// </summary>
        private string SamInit(BaseRequest request)
        {
            string sSamResult = String.Empty;

            uint companyId = Convert.ToUInt32(request.CompanyId);

            if (companyId == (uint)eNetworks.EMP_CIRA)
            {
                amiAPI.API_SAMInit("AMICBKSAM", "CIRA", ref sSamResult);
                return sSamResult;
            }

            return sSamResult;
        }
    }
}
