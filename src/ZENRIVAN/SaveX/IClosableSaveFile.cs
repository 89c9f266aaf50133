namespace ZENRIVAN.SaveX
{
    /// <summary>
    /// A save file that holds on to its file system until it is closed.
    /// </summary>
    public interface IClosableSaveFile
    {
        void Close();
    }
}
