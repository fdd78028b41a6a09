using LanlaNex;

namespace PPL_Plugin_Helper
{
    /// <summary>
    /// Maps each kind of model element to a typed wrapper. Every overload builds a new wrapper on
    /// each call, so two calls for the same element give two distinct objects over that one
    /// element.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Gets an object that can be used to access specific information about a pole
        /// </summary>
        public static object GetHelper(PPLPole pElement)
		{
			// Checks run top to bottom and the first match wins. A pole type that derives from one
			// tested earlier would get the earlier type's helper, so a more derived type must be
			// tested before its base. A null argument matches nothing and falls through to null.
			if (pElement is PPLWoodPole)
				return GetHelper(pElement as PPLWoodPole);
            if (pElement is PPLConcretePole)
                return GetHelper(pElement as PPLConcretePole);
            if (pElement is PPLCompositePole)
                return GetHelper(pElement as PPLCompositePole);
			if (pElement is PPLSegmentedPole)
				return GetHelper(pElement as PPLSegmentedPole);
            if (pElement is PPLSteelPole)
                return GetHelper(pElement as PPLSteelPole);
            // Multi-pole and lattice structures go through the same entry point as single poles.
            // Callers must test the returned object's type before using it.
            if (pElement is PPLMultiPoleStructure)
                return GetHelper(pElement as PPLMultiPoleStructure);
            if (pElement is PPLLatticeStructure)
                return GetHelper(pElement as PPLLatticeStructure);

			// Any pole type not listed above, or a null argument, ends here. Callers get null
			// rather than an exception and must check for it.
			return null;
		}

        /// <summary>
        /// Gets an object that can be used to access catalog folder-specific properties.
        /// </summary>
        public static PPLCatalogFolderHelper GetHelper(PPLCatalogFolder pElement)
        {
            // The folder is stored as given with no null check. A null argument only fails later,
            // when the wrapped element is used.
            return new PPLCatalogFolderHelper(pElement);
        }

        /// <summary>
        /// Gets an object that can be used to access ground line-specific properties.
        /// </summary>
		public static PPLGroundLineHelper GetHelper( PPLGroundLine pElement )
		{
			// The wrapper keeps only the element reference, so its setters write straight into the
			// model element that was passed in.
			return new PPLGroundLineHelper( pElement );
		}

        /// <summary>
        /// Gets an object that can be used to access environment-specific properties.
        /// </summary>
        public static PPLEnvironmentHelper GetHelper(PPLEnvironment pElement)
        {
            return new PPLEnvironmentHelper( pElement );
        }

        /// <summary>
        /// Gets an object that can be used to access notes-specific properties.
        /// </summary>
        public static PPLNotesHelper GetHelper(PPLNotes pElement)
        {
            return new PPLNotesHelper(pElement);
        }

        /// <summary>
        /// Gets an object that can be used to access linked URI-specific properties.
        /// </summary>
        public static PPLLinkedURIHelper GetHelper(PPLLinkedURI pElement)
        {
            return new PPLLinkedURIHelper(pElement);
        }

        /// <summary>
        /// Gets an object that can be used to access pole info point-specific properties.
        /// </summary>
		public static PPL_Plugin_Helper.PPLPoleInfoPointHelper GetHelper(PPLPoleInfoPoint pElement)
		{
			return new PPLPoleInfoPointHelper( pElement );
		}

        /// <summary>
        /// Gets an object that can be used to access segment-specific properties.
        /// </summary>
		public static PPLSegmentHelper GetHelper(PPLSegment pElement)
		{
			return new PPLSegmentHelper( pElement );
		}

        /// <summary>
        /// Gets an object that can be used to access wood pole specific properties.
        /// </summary>
        public static PPLWoodPoleHelper GetHelper(PPLWoodPole pElement)
        {
        	// Reached both directly and from the pole dispatch above. Any change here applies to
        	// both paths.
        	return new PPLWoodPoleHelper(pElement);
        }

        /// <summary>
        /// Gets an object that can be used to access steel pole specific properties.
        /// </summary>
        public static PPLSteelPoleHelper GetHelper(PPLSteelPole pElement)
        {
            return new PPLSteelPoleHelper(pElement);
        }

        /// <summary>
        /// Gets an object that can be used to access concrete pole specific properties.
        /// </summary>
        public static PPLConcretePoleHelper GetHelper(PPLConcretePole pElement)
        {
            return new PPLConcretePoleHelper(pElement);
        }

		/// <summary>
        /// Gets an object that can be used to access composite pole specific properties.
        /// </summary>
		public static PPLCompositePoleHelper GetHelper(PPLCompositePole pElement)
		{
			return new PPLCompositePoleHelper( pElement );
		}

		/// <summary>
        /// Gets an object that can be used to access segmented pole specific properties.
        /// </summary>
		public static PPLSegmentedPoleHelper GetHelper(PPLSegmentedPole pElement)
		{
			return new PPLSegmentedPoleHelper( pElement );
		}

		/// <summary>
        /// Gets an object that can be used to access anchor-specific properties.
        /// </summary>
        public static PPLAnchorHelper GetHelper(PPLAnchor pElement)
        {
            return new PPLAnchorHelper(pElement);
        }

		/// <summary>
        /// Gets an object that can be used to access cross arm-specific properties.
        /// </summary>
		public static PPLCrossArmHelper GetHelper(PPLCrossArm pElement)
		{
			return new PPLCrossArmHelper( pElement );
		}

        /// <summary>
		/// Gets an object that can be used to access insulator-specific properties.
		/// </summary>
		public static PPLInsulatorHelper GetHelper(PPLInsulator pElement)
		{
			return new PPLInsulatorHelper( pElement );
		}

		/// <summary>
		/// Gets an object that can be used to access span-specific properties.
		/// </summary>
		public static PPLSpanHelper GetHelper(PPLSpan pElement)
		{
			return new PPLSpanHelper( pElement );
		}

		/// <summary>
		/// Gets an object that can be used to access span bundle-specific properties.
		/// </summary>
		public static PPLSpanBundleHelper GetHelper(PPLSpanBundle pElement)
		{
			return new PPLSpanBundleHelper( pElement );
		}

		/// <summary>
		/// Gets an object that can be used to access tap-specific properties.
		/// </summary>
		public static PPLTapHelper GetHelper(PPLTap pElement)
		{
			return new PPLTapHelper( pElement );
		}

		/// <summary>
		/// Gets an object that can be used to access transformer-specific properties.
		/// </summary>
		public static PPLTransformerHelper GetHelper(PPLTransformer pElement)
		{
			return new PPLTransformerHelper( pElement );
		}

		/// <summary>
		/// Gets an object that can be used to access streetlight-specific properties.
		/// </summary>
		public static PPLStreetlightHelper GetHelper(PPLStreetlight pElement)
		{
			return new PPLStreetlightHelper( pElement );
		}

		/// <summary>
        /// Gets an object that can be used to access guy brace-specific properties.
		/// </summary>
		public static PPLGuyBraceHelper GetHelper(PPLGuyBrace pElement)
		{
			return new PPLGuyBraceHelper( pElement );
		}

        /// <summary>
		/// Gets an object that can be used to access riser-specific properties.
		/// </summary>
		public static PPLRiserHelper GetHelper(PPLRiser pElement)
		{
			return new PPLRiserHelper( pElement );
		}

		/// <summary>
		/// Gets an object that can be used to access equipment-specific properties.
		/// </summary>
		public static PPLGenericEquipmentHelper GetHelper(PPLGenericEquipment pElement)
		{
			return new PPLGenericEquipmentHelper( pElement );
		}

		/// <summary>
		/// Gets an object that can be used to access restoration-specific properties.
		/// </summary>
		public static PPLRestorationHelper GetHelper(PPLRestoration pElement)
		{
			return new PPLRestorationHelper( pElement );
		}

        /// <summary>
		/// Gets an object that can be used to access clearance-specific properties.
		/// </summary>
		public static PPLClearanceHelper GetHelper(PPLClearance pElement)
		{
			return new PPLClearanceHelper( pElement );
		}

        /// <summary>
		/// Gets an object that can be used to access span addition-specific properties.
		/// </summary>
		public static PPLSpanAdditionHelper GetHelper(PPLSpanAddition pElement)
		{
			return new PPLSpanAdditionHelper( pElement );
		}

		/// <summary>
		/// Gets an object that can be used to access wood pole damage or decay-specific properties.
		/// </summary>
		public static PPLWoodPoleDamageOrDecayHelper GetHelper(PPLWoodPoleDamageOrDecay pElement)
		{
			return new PPLWoodPoleDamageOrDecayHelper( pElement );
		}

		/// <summary>
		/// Gets an object that can be used to access capacity adjustment-specific properties.
		/// </summary>
		public static PPLCapacityAdjustmentHelper GetHelper(PPLCapacityAdjustment pElement)
		{
			return new PPLCapacityAdjustmentHelper( pElement );
		}

        /// <summary>
		/// Gets an object that can be used to access multi pole structure-specific properties.
		/// </summary>
		public static PPLMultiPoleStructureHelper GetHelper(PPLMultiPoleStructure pElement)
		{
			// The pole dispatch also routes multi-pole structures here.
			return new PPLMultiPoleStructureHelper( pElement );
		}

        /// <summary>
		/// Gets an object that can be used to access lattice structure-specific properties.
		/// </summary>
		public static PPLLatticeStructureHelper GetHelper(PPLLatticeStructure pElement)
		{
			// The pole dispatch also routes lattice structures here.
			return new PPLLatticeStructureHelper( pElement );
		}

        /// <summary>
		/// Gets an object that can be used to access lattice section-specific properties.
		/// </summary>
		public static PPLLatticeSectionHelper GetHelper(PPLLatticeSection pElement)
		{
			// Sections and groups get their own helpers. They are not reached through the pole
			// dispatch.
			return new PPLLatticeSectionHelper( pElement );
		}

		/// <summary>
		/// Gets an object that can be used to access lattice group-specific properties.
		/// </summary>
		public static PPLLatticeGroupHelper GetHelper(PPLLatticeGroup pElement)
		{
			return new PPLLatticeGroupHelper( pElement );
		}

		/// <summary>
		/// Gets an object that can be used to access material-specific properties.
		/// </summary>
		public static PPLMaterialHelper GetHelper(PPLMaterial pElement)
		{
			return new PPLMaterialHelper( pElement );
		}

		/// <summary>
		/// Gets an object that can be used to access node-specific properties.
		/// </summary>
		public static PPLNodeHelper GetHelper(PPLNode pElement)
		{
			// Node, junction node, constraint and load each have a separate overload. The compiler
			// picks the overload from the argument's static type, not its runtime type.
			return new PPLNodeHelper( pElement );
		}

        /// <summary>
		/// Gets an object that can be used to access junction node-specific properties.
		/// </summary>
		public static PPLJunctionNodeHelper GetHelper(PPLJunctionNode pElement)
		{
			return new PPLJunctionNodeHelper( pElement );
		}

		/// <summary>
		/// Gets an object that can be used to access node constraint-specific properties.
		/// </summary>
		public static PPLNodeConstraintHelper GetHelper(PPLNodeConstraint pElement)
		{
			return new PPLNodeConstraintHelper( pElement );
		}

		/// <summary>
		/// Gets an object that can be used to access node load-specific properties.
		/// </summary>
		public static PPLNodeLoadHelper GetHelper(PPLNodeLoad pElement)
		{
			return new PPLNodeLoadHelper( pElement );
		}

        /// <summary>
		/// Gets an object that can be used to access beam-specific properties.
		/// </summary>
		public static PPLBeamHelper GetHelper(PPLBeam pElement)
		{
			// Beam and beam load wrappers follow the same pattern: store the element and hand back
			// a new wrapper.
			return new PPLBeamHelper( pElement );
		}

		/// <summary>
		/// Gets an object that can be used to access beam load-specific properties.
		/// </summary>
		public static PPLBeamLoadHelper GetHelper(PPLBeamLoad pElement)
		{
			return new PPLBeamLoadHelper( pElement );
		}
    }
}
