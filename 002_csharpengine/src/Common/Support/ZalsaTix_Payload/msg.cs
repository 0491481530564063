using System.Xml.Serialization;

namespace system.ZalsaTix
{

	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	[System.Xml.Serialization.XmlRoot(Namespace = "", IsNullable = false)]
	public class msg
	{

		private msgConfig configField;

		private msgCard_detected card_detectedField;

		private msgDevice[] devicesField;

		private msgVersion[] versionsField;

		private msgConfig_reply config_replyField;

		private msgDump_reply dump_replyField;

		private msgRead_reply read_replyField;

		private msgRestore_reply restore_replyField;

		private msgTask_complete task_completeField;

		private msgVirtual_reload virtual_reloadField;

		private msgRestore restoreField;

		public msgConfig config
		{
			get
			{
				return configField;
			}
			set
			{
				configField = value;
			}
		}

		public msgCard_detected card_detected
		{
			get
			{
				return card_detectedField;
			}
			set
			{
				card_detectedField = value;
			}
		}

		[XmlArrayItem("device", IsNullable = false)]
		public msgDevice[] devices
		{
			get
			{
				return devicesField;
			}
			set
			{
				devicesField = value;
			}
		}

		[XmlArrayItem("version", IsNullable = false)]
		public msgVersion[] versions
		{
			get
			{
				return versionsField;
			}
			set
			{
				versionsField = value;
			}
		}

		public msgConfig_reply config_reply
		{
			get
			{
				return config_replyField;
			}
			set
			{
				config_replyField = value;
			}
		}

		public msgDump_reply dump_reply
		{
			get
			{
				return dump_replyField;
			}
			set
			{
				dump_replyField = value;
			}
		}

		public msgRead_reply read_reply
		{
			get
			{
				return read_replyField;
			}
			set
			{
				read_replyField = value;
			}
		}

		public msgRestore_reply restore_reply
		{
			get
			{
				return restore_replyField;
			}
			set
			{
				restore_replyField = value;
			}
		}

		public msgTask_complete task_complete
		{
			get
			{
				return task_completeField;
			}
			set
			{
				task_completeField = value;
			}
		}

		public msgVirtual_reload virtual_reload
		{
			get
			{
				return virtual_reloadField;
			}
			set
			{
				virtual_reloadField = value;
			}
		}

		public msgRestore restore
		{
			get
			{
				return restoreField;
			}
			set
			{
				restoreField = value;
			}
		}
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgConfig
	{

		private int app_idField;

		private int providerField;

		public int app_id
		{
			get
			{
				return app_idField;
			}
			set
			{
				app_idField = value;
			}
		}

		public int provider
		{
			get
			{
				return providerField;
			}
			set
			{
				providerField = value;
			}
		}
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgDevice
	{

		private string versionField;

		private sbyte resultField;

		private bool resultFieldSpecified;

		private string typeField;

		private string valueField;

		[System.Xml.Serialization.XmlAttribute]
		public string version
		{
			get
			{
				return versionField;
			}
			set
			{
				versionField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public sbyte result
		{
			get
			{
				return resultField;
			}
			set
			{
				resultField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool resultSpecified
		{
			get
			{
				return resultFieldSpecified;
			}
			set
			{
				resultFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string type
		{
			get
			{
				return typeField;
			}
			set
			{
				typeField = value;
			}
		}

		[System.Xml.Serialization.XmlText]
		public string Value
		{
			get
			{
				return valueField;
			}
			set
			{
				valueField = value;
			}
		}
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgConfig_reply
	{

		private sbyte resultField;

		private bool resultFieldSpecified;

		private string keyField;

		private string key_nameField;

		private string valueField;

		[System.Xml.Serialization.XmlAttribute]
		public sbyte result
		{
			get
			{
				return resultField;
			}
			set
			{
				resultField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool resultSpecified
		{
			get
			{
				return resultFieldSpecified;
			}
			set
			{
				resultFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string key
		{
			get
			{
				return keyField;
			}
			set
			{
				keyField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string key_name
		{
			get
			{
				return key_nameField;
			}
			set
			{
				key_nameField = value;
			}
		}

		[System.Xml.Serialization.XmlText]
		public string Value
		{
			get
			{
				return valueField;
			}
			set
			{
				valueField = value;
			}
		}
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgTask_complete
	{

		private msgTask_completeCard cardField;

		private msgTask_completeProduct[] productsField;

		private msgTask_completeEvent[] eventsField;

		private string dumpField;

		private string typeField;

		private short resultField;

		private bool resultFieldSpecified;

		private short msField;

		private bool msFieldSpecified;

		public msgTask_completeCard card
		{
			get
			{
				return cardField;
			}
			set
			{
				cardField = value;
			}
		}

		[System.Xml.Serialization.XmlArrayItem("product", IsNullable = false)]
		public msgTask_completeProduct[] products
		{
			get
			{
				return productsField;
			}
			set
			{
				productsField = value;
			}
		}

		[System.Xml.Serialization.XmlArrayItem("event", IsNullable = false)]
		public msgTask_completeEvent[] events
		{
			get
			{
				return eventsField;
			}
			set
			{
				eventsField = value;
			}
		}

		public string dump
		{
			get
			{
				return dumpField;
			}
			set
			{
				dumpField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string type
		{
			get
			{
				return typeField;
			}
			set
			{
				typeField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public short result
		{
			get
			{
				return resultField;
			}
			set
			{
				resultField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool resultSpecified
		{
			get
			{
				return resultFieldSpecified;
			}
			set
			{
				resultFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public short ms
		{
			get
			{
				return msField;
			}
			set
			{
				msField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool msSpecified
		{
			get
			{
				return msFieldSpecified;
			}
			set
			{
				msFieldSpecified = value;
			}
		}
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgTask_completeCard
	{

		private msgTask_completeCardHolder_personal holder_personalField;

		private long chip_lowField;

		private bool chip_lowFieldSpecified;

		private int network_idField;

		private bool network_idFieldSpecified;

		private int providerField;

		private bool providerFieldSpecified;

		private int snField;

		private bool snFieldSpecified;

		private string date_expireField;

		private short structured_idField;

		private bool structured_idFieldSpecified;

		private short load_idField;

		private bool load_idFieldSpecified;

		private int support_idField;

		private bool support_idFieldSpecified;

		public msgTask_completeCardHolder_personal holder_personal
		{
			get
			{
				return holder_personalField;
			}
			set
			{
				holder_personalField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public long chip_low
		{
			get
			{
				return chip_lowField;
			}
			set
			{
				chip_lowField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool chip_lowSpecified
		{
			get
			{
				return chip_lowFieldSpecified;
			}
			set
			{
				chip_lowFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int network_id
		{
			get
			{
				return network_idField;
			}
			set
			{
				network_idField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool network_idSpecified
		{
			get
			{
				return network_idFieldSpecified;
			}
			set
			{
				network_idFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int provider
		{
			get
			{
				return providerField;
			}
			set
			{
				providerField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool providerSpecified
		{
			get
			{
				return providerFieldSpecified;
			}
			set
			{
				providerFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int sn
		{
			get
			{
				return snField;
			}
			set
			{
				snField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool snSpecified
		{
			get
			{
				return snFieldSpecified;
			}
			set
			{
				snFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string date_expire
		{
			get
			{
				return date_expireField;
			}
			set
			{
				date_expireField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public short structured_id
		{
			get
			{
				return structured_idField;
			}
			set
			{
				structured_idField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool structured_idSpecified
		{
			get
			{
				return structured_idFieldSpecified;
			}
			set
			{
				structured_idFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public short load_id
		{
			get
			{
				return load_idField;
			}
			set
			{
				load_idField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool load_idSpecified
		{
			get
			{
				return load_idFieldSpecified;
			}
			set
			{
				load_idFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int support_id
		{
			get
			{
				return support_idField;
			}
			set
			{
				support_idField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool support_idSpecified
		{
			get
			{
				return support_idFieldSpecified;
			}
			set
			{
				support_idFieldSpecified = value;
			}
		}
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgTask_completeProduct
	{

		private int providerField;

		private bool providerFieldSpecified;

		private int fare_idField;

		private bool fare_idFieldSpecified;

		private short calendar_idField;

		private bool calendar_idFieldSpecified;

		private string date_initialField;

		private string date_finalField;

		private string date_saleField;

		private int distanceField;

		private bool distanceFieldSpecified;

		private int variantField;

		private bool variantFieldSpecified;

		private int originField;

		private bool originFieldSpecified;

		private int destinationField;

		private bool destinationFieldSpecified;

		private short journeysField;

		private bool journeysFieldSpecified;

		private int journey_priceField;

		private bool journey_priceFieldSpecified;

		private int money_remainingField;

		private bool money_remainingFieldSpecified;

		private int reload_device_idField;

		private bool reload_device_idFieldSpecified;

		private int money_after_reloadField;

		private bool money_after_reloadFieldSpecified;

		private short distrib_centerField;

		private bool distrib_centerFieldSpecified;

		private int zone_maskField;

		private bool zone_maskFieldSpecified;

		private short statusField;

		private bool statusFieldSpecified;

		private short cont_aptField;

		private bool cont_aptFieldSpecified;

		private short familyField;

		private bool familyFieldSpecified;

		private int serial_numberField;

		private bool serial_numberFieldSpecified;

		private short load_idField;

		private bool load_idFieldSpecified;

		private string valueField;

		[System.Xml.Serialization.XmlAttribute]
		public int provider
		{
			get
			{
				return providerField;
			}
			set
			{
				providerField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool providerSpecified
		{
			get
			{
				return providerFieldSpecified;
			}
			set
			{
				providerFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int fare_id
		{
			get
			{
				return fare_idField;
			}
			set
			{
				fare_idField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool fare_idSpecified
		{
			get
			{
				return fare_idFieldSpecified;
			}
			set
			{
				fare_idFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public short calendar_id
		{
			get
			{
				return calendar_idField;
			}
			set
			{
				calendar_idField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool calendar_idSpecified
		{
			get
			{
				return calendar_idFieldSpecified;
			}
			set
			{
				calendar_idFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string date_initial
		{
			get
			{
				return date_initialField;
			}
			set
			{
				date_initialField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string date_final
		{
			get
			{
				return date_finalField;
			}
			set
			{
				date_finalField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string date_sale
		{
			get
			{
				return date_saleField;
			}
			set
			{
				date_saleField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int distance
		{
			get
			{
				return distanceField;
			}
			set
			{
				distanceField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool distanceSpecified
		{
			get
			{
				return distanceFieldSpecified;
			}
			set
			{
				distanceFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int variant
		{
			get
			{
				return variantField;
			}
			set
			{
				variantField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool variantSpecified
		{
			get
			{
				return variantFieldSpecified;
			}
			set
			{
				variantFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int origin
		{
			get
			{
				return originField;
			}
			set
			{
				originField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool originSpecified
		{
			get
			{
				return originFieldSpecified;
			}
			set
			{
				originFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int destination
		{
			get
			{
				return destinationField;
			}
			set
			{
				destinationField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool destinationSpecified
		{
			get
			{
				return destinationFieldSpecified;
			}
			set
			{
				destinationFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public short journeys
		{
			get
			{
				return journeysField;
			}
			set
			{
				journeysField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool journeysSpecified
		{
			get
			{
				return journeysFieldSpecified;
			}
			set
			{
				journeysFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int journey_price
		{
			get
			{
				return journey_priceField;
			}
			set
			{
				journey_priceField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool journey_priceSpecified
		{
			get
			{
				return journey_priceFieldSpecified;
			}
			set
			{
				journey_priceFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int money_remaining
		{
			get
			{
				return money_remainingField;
			}
			set
			{
				money_remainingField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool money_remainingSpecified
		{
			get
			{
				return money_remainingFieldSpecified;
			}
			set
			{
				money_remainingFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int reload_device_id
		{
			get
			{
				return reload_device_idField;
			}
			set
			{
				reload_device_idField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool reload_device_idSpecified
		{
			get
			{
				return reload_device_idFieldSpecified;
			}
			set
			{
				reload_device_idFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int money_after_reload
		{
			get
			{
				return money_after_reloadField;
			}
			set
			{
				money_after_reloadField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool money_after_reloadSpecified
		{
			get
			{
				return money_after_reloadFieldSpecified;
			}
			set
			{
				money_after_reloadFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public short distrib_center
		{
			get
			{
				return distrib_centerField;
			}
			set
			{
				distrib_centerField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool distrib_centerSpecified
		{
			get
			{
				return distrib_centerFieldSpecified;
			}
			set
			{
				distrib_centerFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int zone_mask
		{
			get
			{
				return zone_maskField;
			}
			set
			{
				zone_maskField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool zone_maskSpecified
		{
			get
			{
				return zone_maskFieldSpecified;
			}
			set
			{
				zone_maskFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public short status
		{
			get
			{
				return statusField;
			}
			set
			{
				statusField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool statusSpecified
		{
			get
			{
				return statusFieldSpecified;
			}
			set
			{
				statusFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public short cont_apt
		{
			get
			{
				return cont_aptField;
			}
			set
			{
				cont_aptField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool cont_aptSpecified
		{
			get
			{
				return cont_aptFieldSpecified;
			}
			set
			{
				cont_aptFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public short family
		{
			get
			{
				return familyField;
			}
			set
			{
				familyField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool familySpecified
		{
			get
			{
				return familyFieldSpecified;
			}
			set
			{
				familyFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int serial_number
		{
			get
			{
				return serial_numberField;
			}
			set
			{
				serial_numberField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool serial_numberSpecified
		{
			get
			{
				return serial_numberFieldSpecified;
			}
			set
			{
				serial_numberFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public short load_id
		{
			get
			{
				return load_idField;
			}
			set
			{
				load_idField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool load_idSpecified
		{
			get
			{
				return load_idFieldSpecified;
			}
			set
			{
				load_idFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlText]
		public string Value
		{
			get
			{
				return valueField;
			}
			set
			{
				valueField = value;
			}
		}
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgTask_completeEvent
	{

		private int schedule_idField;

		private bool schedule_idFieldSpecified;

		private string date_validationField;

		private sbyte passenger_totalField;

		private bool passenger_totalFieldSpecified;

		private int stop_idField;

		private bool stop_idFieldSpecified;

		private string date_trip_startField;

		private string route_directionField;

		private int route_lineField;

		private bool route_lineFieldSpecified;

		private string valueField;

		[System.Xml.Serialization.XmlAttribute]
		public int schedule_id
		{
			get
			{
				return schedule_idField;
			}
			set
			{
				schedule_idField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool schedule_idSpecified
		{
			get
			{
				return schedule_idFieldSpecified;
			}
			set
			{
				schedule_idFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string date_validation
		{
			get
			{
				return date_validationField;
			}
			set
			{
				date_validationField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public sbyte passenger_total
		{
			get
			{
				return passenger_totalField;
			}
			set
			{
				passenger_totalField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool passenger_totalSpecified
		{
			get
			{
				return passenger_totalFieldSpecified;
			}
			set
			{
				passenger_totalFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int stop_id
		{
			get
			{
				return stop_idField;
			}
			set
			{
				stop_idField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool stop_idSpecified
		{
			get
			{
				return stop_idFieldSpecified;
			}
			set
			{
				stop_idFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string date_trip_start
		{
			get
			{
				return date_trip_startField;
			}
			set
			{
				date_trip_startField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string route_direction
		{
			get
			{
				return route_directionField;
			}
			set
			{
				route_directionField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int route_line
		{
			get
			{
				return route_lineField;
			}
			set
			{
				route_lineField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool route_lineSpecified
		{
			get
			{
				return route_lineFieldSpecified;
			}
			set
			{
				route_lineFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlText]
		public string Value
		{
			get
			{
				return valueField;
			}
			set
			{
				valueField = value;
			}
		}
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgVirtual_reload
	{

		private msgVirtual_reloadCard cardField;

		private msgVirtual_reloadProducts productsField;

		private string dumpField;

		private int providerField;

		private bool providerFieldSpecified;

		public msgVirtual_reloadCard card
		{
			get
			{
				return cardField;
			}
			set
			{
				cardField = value;
			}
		}

		public msgVirtual_reloadProducts products
		{
			get
			{
				return productsField;
			}
			set
			{
				productsField = value;
			}
		}

		public string dump
		{
			get
			{
				return dumpField;
			}
			set
			{
				dumpField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int provider
		{
			get
			{
				return providerField;
			}
			set
			{
				providerField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool providerSpecified
		{
			get
			{
				return providerFieldSpecified;
			}
			set
			{
				providerFieldSpecified = value;
			}
		}
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgCard_detected
	{
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgVersion
	{
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgDump_reply
	{
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgRead_reply
	{
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgRestore_reply
	{
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgRestore
	{

		private msgRestoreCard cardField;

		private string dumpField;

		public msgRestoreCard card
		{
			get
			{
				return cardField;
			}
			set
			{
				cardField = value;
			}
		}

		public string dump
		{
			get
			{
				return dumpField;
			}
			set
			{
				dumpField = value;
			}
		}
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgRestoreCard
	{

		private long chip_lowField;

		private bool chip_lowFieldSpecified;

		private int network_idField;

		private bool network_idFieldSpecified;

		private int providerField;

		private bool providerFieldSpecified;

		private int snField;

		private bool snFieldSpecified;

		[System.Xml.Serialization.XmlAttribute]
		public long chip_low
		{
			get
			{
				return chip_lowField;
			}
			set
			{
				chip_lowField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool chip_lowSpecified
		{
			get
			{
				return chip_lowFieldSpecified;
			}
			set
			{
				chip_lowFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int network_id
		{
			get
			{
				return network_idField;
			}
			set
			{
				network_idField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool network_idSpecified
		{
			get
			{
				return network_idFieldSpecified;
			}
			set
			{
				network_idFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int provider
		{
			get
			{
				return providerField;
			}
			set
			{
				providerField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool providerSpecified
		{
			get
			{
				return providerFieldSpecified;
			}
			set
			{
				providerFieldSpecified = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public int sn
		{
			get
			{
				return snField;
			}
			set
			{
				snField = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool snSpecified
		{
			get
			{
				return snFieldSpecified;
			}
			set
			{
				snFieldSpecified = value;
			}
		}
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgTask_completeCardHolder_personal
	{
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgVirtual_reloadCard
	{
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(AnonymousType = true)]
	public class msgVirtual_reloadProducts
	{
	}
}
