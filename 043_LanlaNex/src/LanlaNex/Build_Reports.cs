namespace LanlaNex
{
}
