global using OBRAVOElement = LanlaNex.PPLElement;

namespace LanlaNex
{
    public abstract class PPLElement
    {
    }
}
