using System.ComponentModel;
using System.Linq;
using LanlaNex;

namespace PPL_Plugin_Helper
{
	/// <summary>
	/// Exposes ground line values through string keys on the element, shaped for property-grid
	/// style editing.
	/// </summary>
	public class PPLGroundLineHelper
	{
		PPLGroundLine cElement;
		public PPLGroundLineHelper( PPLGroundLine pElement )
		{
			cElement = pElement;
		}

		/// <summary>
		/// Gets the ground line element
		/// </summary>
		public PPLGroundLine Element { get { return cElement; } }



		/// <summary>
		/// Gets or sets which load from which the moments and forces should be taken for the ground line analysis
		/// </summary>
		[Description( "SelectedLoadCase" ),
		Category( "Standard" )]
		public int SelectedLoadCase
		{
			// The key string must match the name the element stores the value under. Renaming the
			// property does not rename the key.
			get { return ((PPLGroundLine)cElement).GetValueInt( "SelectedLoadCase" ); }
			// Writes go straight to the element, with no range check on the load case index.
			set { ((PPLGroundLine)cElement).SetValue( "SelectedLoadCase", value ); }
		}

		/// <summary>
		/// Gets or sets the PPL version used for the ground line analysis
		/// </summary>
		[Description( "PPLVersion" ),
		Category( "Standard" )]
		public int PPLVersion
		{
			// Uses the same keyed access pattern as SelectedLoadCase. The key string is the only
			// link to the stored value.
			get { return ((PPLGroundLine)cElement).GetValueInt( "PPLVersion" ); }
			set { ((PPLGroundLine)cElement).SetValue( "PPLVersion", value ); }
		}
	}
}
