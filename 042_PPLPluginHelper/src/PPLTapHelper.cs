/*
 * Wraps one PPLTap and exposes four of its values as typed properties; each getter and setter
 * forwards straight to the element's GetValueString, GetValueDouble or SetValue with a fixed key,
 * so nothing is cached.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using LanlaNex;

namespace PPL_Plugin_Helper
{
	public class PPLTapHelper
	{
		PPLTap cElement;
		/// <summary>
		/// Keeps the reference unchecked, so a null tap fails only when a property is first used.
		/// </summary>
		public PPLTapHelper(PPLTap pElement)
		{
			cElement = pElement;
		}

		public PPLTap Element
		{
			get
			{
				return cElement;
			}
		}

		[Category("Standard")]
		[Description("Description")]
		public string Description
		{
			get
			{
				return cElement.GetValueString("Description");
			}
			set
			{
				cElement.SetValue("Description", value);
			}
		}

		[Category("Standard")]
		[Description("Owner")]
		public string Owner
		{
			get
			{
				return cElement.GetValueString("Owner");
			}
			set
			{
				cElement.SetValue("Owner", value);
			}
		}

		[Category("Standard")]
		[Description("CoordinateA")]
		public double CoordinateA
		{
			get
			{
				return cElement.GetValueDouble("CoordinateA");
			}
			set
			{
				cElement.SetValue("CoordinateA", (value));
			}
		}

		[Category("Standard")]
		[Description("OffsetInches")]
		public double OffsetInches
		{
			get
			{
				return cElement.GetValueDouble("OffsetInches");
			}
			set
			{
				cElement.SetValue("OffsetInches", (value));
			}
		}
	}
}
