using LanlaNex;
using Xunit;

namespace Tests.Elements
{
    // Runs behind the licence check: a headless PPLMain made directly, as 044 would after the key is accepted.
    public class UndoRedoTests
    {
        // An edit snapped before it is made comes back with Undo and goes again with Redo.
        [Fact]
        public void UndoAndRedoOfAnEdit() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = BehindTheCheck.NewMain();
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            double lLength = lMain.GetPole().GetValueDouble("LengthInInches");

            lMain.SnapForUndo("Length", lMain.GetPole());
            lMain.GetPole().SetValue("LengthInInches", lLength + 120.0);

            lMain.Undo();
            Assert.Equal(lLength, lMain.GetPole().GetValueDouble("LengthInInches"));
            Assert.Equal(0, lMain.cUndoList.Count);
            Assert.Equal(1, lMain.cRedoList.Count);

            lMain.Redo();
            Assert.Equal(lLength + 120.0, lMain.GetPole().GetValueDouble("LengthInInches"));
            Assert.Equal(1, lMain.cUndoList.Count);
            Assert.Equal(0, lMain.cRedoList.Count);
        });

        // Repeated snaps of one value of one element make one step; a new snap clears redo.
        [Fact]
        public void RepeatedSnapsOfOneValueMakeOneStep() => BehindTheCheck.OnSta(() =>
        {
            PPLMain lMain = BehindTheCheck.NewMain();
            lMain.CreateNewPole(PPLMain.POLE_TYPE.WOOD);
            PPLPole lPole = lMain.GetPole();
            lMain.SnapForUndo("Length", lPole);
            lMain.SnapForUndo("Length", lPole);
            Assert.Equal(1, lMain.cUndoList.Count);

            lMain.Undo();
            lMain.SnapForUndo("Class", lMain.GetPole());
            Assert.Equal(1, lMain.cUndoList.Count);
            Assert.Equal(0, lMain.cRedoList.Count);
        });
    }
}
