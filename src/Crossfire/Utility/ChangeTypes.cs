namespace Crossfire.Utility
{
    public enum ChangeTypes
    {
        Adding,
        Removing
    }
}
