/*
 * Defines the numbering of reader modules and the dispatch-only COM contract through which outside
 * clients reach the card API. Most calls pair an integer return with text passed back through a
 * ref string, and two setters accept delegate callbacks.
 */
using System.Runtime.InteropServices;

namespace system.ZalsaTix{
	/// <summary>
	/// ASK is pinned to 1, so the others follow implicitly as OMNI_BIN=2, LOGO=3, MR7911=4 and
	/// AMICBKSAM=5, and inserting a member mid-list renumbers every later one.
	/// </summary>
	public enum eReaderModules{ASK=1, OMNI_BIN, LOGO, MR7911,AMICBKSAM };

	/// <summary>
	/// InterfaceIsIDispatch exposes members only through late binding, so clients resolve each call
	/// by its DispId rather than by declaration order, and renumbering or reusing an id breaks
	/// callers already bound to it.
	/// </summary>
	[System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[System.Runtime.InteropServices.ComVisible(true)]
	public interface iwrapperAmiAPI
	{
		[System.Runtime.InteropServices.DispId(1)]
		[System.Runtime.InteropServices.ComVisible(true)]
		string API_GetVersion();
 
		[System.Runtime.InteropServices.DispId(2)]
		[System.Runtime.InteropServices.ComVisible(true)]
		void API_SetNotifyCallback(wrapperAmiAPI.AmiAPINotify_Callback async_notify);
		
		[System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.InteropServices.ComVisible(true)]
		void API_SetLogCallback(wrapperAmiAPI.AmiAPILog_Callback async_notify);            // Logger

		/// <summary>
		/// The reader module arrives here as a string rather than as eReaderModules, so callers
		/// pass its text form.
		/// </summary>
		[System.Runtime.InteropServices.DispId(4)]
		[System.Runtime.InteropServices.ComVisible(true)]
		int API_ReaderInit(string sReaderModule, string sReaderAddr, ref string cResult);
		
		
		[System.Runtime.InteropServices.DispId(5)]
		[System.Runtime.InteropServices.ComVisible(true)]
		
		int API_ReaderClose(string sReaderModule,ref string cResult);
	
		[System.Runtime.InteropServices.DispId(6)]
		[System.Runtime.InteropServices.ComVisible(true)]
		int API_CardDump( uint u32Provider,ref string cResult);

		[System.Runtime.InteropServices.DispId(7)]
		[System.Runtime.InteropServices.ComVisible(true)]
		
		int API_CardDecodeDump( uint u32ChipLow,uint u32Provider, string sDump,ref string cResult);
		
		[System.Runtime.InteropServices.DispId(8)]
		[System.Runtime.InteropServices.ComVisible(true)]
		int API_Exectute( );

		[System.Runtime.InteropServices.DispId(9)]
		[System.Runtime.InteropServices.ComVisible(true)]
		
		int API_CardRead(ref string cResult);
		
		[System.Runtime.InteropServices.DispId(10)]
		[System.Runtime.InteropServices.ComVisible(true)]
		
		int API_VirtualReload( string sXMLIn, ref string sXMLOut );

        [System.Runtime.InteropServices.DispId(11)]
        [System.Runtime.InteropServices.ComVisible(true)]

        int API_SetCommand(string sApiComand,ref string sResult);

        [System.Runtime.InteropServices.DispId(12)]
        [System.Runtime.InteropServices.ComVisible(true)]
        int API_SAMInit(string sReaderModule, string sReaderAddr, ref string cResult);

        [System.Runtime.InteropServices.DispId(13)]
        [System.Runtime.InteropServices.ComVisible(true)]
        void API_Cancel();		

	}    

}
