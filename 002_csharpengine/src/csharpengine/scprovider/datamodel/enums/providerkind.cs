using system.ZalsaTix;

namespace system.ZalsaTix.datamodel.enums
{   
//Simple named enumeration of provider operators, enables
//application module programmer to use specific providers
	public enum eProviders
	{ 
		/// <summary>
		/// Values are sparse; casting an unlisted number yields an unnamed value, not an error.
		/// </summary>
		RODOVIARIA_BEIRA_INTERIOR = 1, 
		WELSALOR_INTERIOR = 10, 
		WELSALOR_DOURO_SA = 17,  
		WELSALOR_DOURO = 23,
		RODOVIARIA_BEIRA_LITORAL_SA = 70,
		SOLRATOR_SA = 72,
		QUALERA_SA = 73,
		BRIVIREX_SA = 75,
		AUTO_VIACAO_GARSAREX_SA = 77
	}
}
