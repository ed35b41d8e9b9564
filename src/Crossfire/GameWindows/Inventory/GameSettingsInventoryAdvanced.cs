/*
 * Holds four free-text format settings for the inventory window's Advanced page, all empty by
 * default and grouped under one grid category. Each setter passes its backing field by reference
 * to the base SettingsPage's UpdateSetting instead of assigning the field directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;

using Common.Settings;

namespace Crossfire.GameWindows.Inventory
{

	/// <summary>
	/// DefaultProperty makes a PropertyGrid select ItemNameFormat first when the page is shown.
	/// </summary>
	[DefaultProperty("ItemNameFormat")]
	public class GameSettingsInventoryAdvanced : SettingsPage
	{

		#region Page Properties

		public override string SettingsDefaultGroupName => "Inventory Window";
		public override string SettingsDefaultDisplayName => "Advanced";

		#endregion


		#region Custom Item

		/// <summary>
		/// Empty by default. The initializer and DefaultValue must match, because a value equal to
		/// DefaultValue is shown unbold in the grid and left out of XML output. The description
		/// lists thirteen placeholders, {0} to {12}.
		/// </summary>
		private string _ItemNameFormat = "";
		[DefaultValue("")]
		[SortedCategory("Custom Item Display", 2)]
		[DisplayName("Item Name Format")]
		[Description("Text Format of Item Name {0}=Name {1}=PluralName {2}=NumberOf {3}=NumberOfInWords {4}=NumberOfWithout1 {5}=NumberOfInWordsWithout1 {6}=Weight {7}=TotalWeight {8}=Tag {9}=Location {10}=Flags {11}=FlagsNoPick {12}=ClientType")]
		public string ItemNameFormat
		{
			get { return _ItemNameFormat; }
			set { UpdateSetting(ref _ItemNameFormat, value); }
		}

		private string _ItemPluralFormat = "";
		[DefaultValue("")]
		[SortedCategory("Custom Item Display", 2)]
		[DisplayName("Plural Name Format")]
		[Description("Text Format of Item Name {0}=Name {1}=PluralName {2}=NumberOf {3}=NumberOfInWords {4}=NumberOfWithout1 {5}=NumberOfInWordsWithout1 {6}=Weight {7}=TotalWeight {8}=Tag {9}=Location {10}=Flags {11}=FlagsNoPick {12}=ClientType")]
		public string ItemPluralFormat
		{
			get { return _ItemPluralFormat; }
			set { UpdateSetting(ref _ItemPluralFormat, value); }
		}

		/// <summary>
		/// The weight and flags formats below carry the same thirteen-placeholder description as
		/// the two name formats.
		/// </summary>
		private string _WeightFormat = "";
		[DefaultValue("")]
		[SortedCategory("Custom Item Display", 2)]
		[DisplayName("Weight Format")]
		[Description("Text Format of Weight {0}=Name {1}=PluralName {2}=NumberOf {3}=NumberOfInWords {4}=NumberOfWithout1 {5}=NumberOfInWordsWithout1 {6}=Weight {7}=TotalWeight {8}=Tag {9}=Location {10}=Flags {11}=FlagsNoPick {12}=ClientType")]
		public string WeightFormat
		{
			get { return _WeightFormat; }
			set { UpdateSetting(ref _WeightFormat, value); }
		}

		private string _FlagsFormat = "";
		[DefaultValue("")]
		[SortedCategory("Custom Item Display", 2)]
		[DisplayName("Flags Format")]
		[Description("Text Format of Flags {0}=Name {1}=PluralName {2}=NumberOf {3}=NumberOfInWords {4}=NumberOfWithout1 {5}=NumberOfInWordsWithout1 {6}=Weight {7}=TotalWeight {8}=Tag {9}=Location {10}=Flags {11}=FlagsNoPick {12}=ClientType")]
		public string FlagsFormat
		{
			get { return _FlagsFormat; }
			set { UpdateSetting(ref _FlagsFormat, value); }
		}

		#endregion

	}

}
