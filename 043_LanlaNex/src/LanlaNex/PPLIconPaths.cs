namespace LanlaNex
{
    /// <summary>
    /// The slots of the element tree's image list (PPLMain.IconImageList), ten to a line. The
    /// elements return most slots as plain numbers; the code names the others (ICONS,
    /// PPL_IMAGE_INDEX and NodeImageIndex are this list too). Every slot has a member, so the
    /// list gets an image for each; IconNN marks a slot no element uses.
    /// </summary>
    public static class PPLIconPaths
    {
        public enum ICON_INDEX
        {
            Element, UserFolder, GroundLine, PoleTree, CrossArm, Insulator, LOAD_CASE, Transformer, LOAD_CASE_INVENTORY, Streetlight,
            LOAD_CASE_SEALED, LOAD_CASE_SEALED_INVENTORY, MasterFolder, Icon13, GenericEquipment, Insulator_Underhung, Insulator_Spool, Insulator_Bolt, Insulator_Suspension, Insulator_Davit,
            CapBank, Regulator, SwitchGear, Fuse, MiscBox, Anchor, Anchor_Pushbrace, Anchor_Span_Head, AtCapacity_Anchor, Insulator_JHook,
            AtCapacity_Anchor_Pushbrace, GuyBrace, PoleExtension, Notes, AtCapacity_Anchor_Span_Head, Fail_Anchor, Restoration, Fail_Anchor_Pushbrace, Fail_Anchor_Span_Head, Insulator_Deadend,
            Riser, Insulator_Post, Tap, PoleTreeBlue, PoleTreeBlueSheild, AtCapacity_GuyBrace, Fail_GuyBrace, SPANBUNDLE, SPANBUNDLE_OVERCAPACITY, Icon49,
            Icon50, Clearance, AviationBall, SpanAddition, PerchStopper, Icon55, Icon56, Icon57, Icon58, Icon59,
            Icon60, Icon61, Icon62, Icon63, Icon64, Icon65, Icon66, Icon67, Icon68, OverCapacity_CrossArm,
            CapacityAdjustment, Icon71, Icon72, Icon73, Icon74, MultiPoleStructure, MultiPoleStructure_Active, Icon77, Icon78, LatticeStructure,
            Icon80, LatticeGroup, Material, Node, Icon84, BeamLoad, Beam, SteelPole, SteelPole_Active, SteelPole_Version,
            ConcretePole, ConcretePole_Active, ConcretePole_Version, CompositePole, CompositePole_Active, CompositePole_Version, AllPoles, Icon97, Icon98, Notes_HighPriority,
            Notes_TBD_Initial, Notes_TBD_Complete, Notes_TBD_Accepted
        }
    }
}
