namespace Utility.Export
{
    /// <summary>
    /// A logger for one class, obtained from <see cref="XLog.GetLog{T}"/>.
    /// </summary>
    public interface IXLog
    {
        void Error(string message);

        void Fatal(string message);
    }
}
