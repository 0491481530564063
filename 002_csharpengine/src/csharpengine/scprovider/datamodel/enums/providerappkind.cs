using system.ZalsaTix;

namespace system.ZalsaTix.datamodel.enums {

//Simple named enumeration of provider specific Application types
//This subdivide the classification of application type for internal
//data processing in business logic
	public enum eAppType  
	{
		/// <summary>
		/// Values are explicit, so reordering or inserting members never shifts them.
		/// </summary>
		BELDAFEN_POS = 20, 
		BELDAFEN_SERVER = 21,
	};
}
