namespace Connectivity.Library.Common.ContentCenter.Objects
{
    /// <summary>
    /// The IPathResolver interface supports file path resolution
    /// local/local:/content center/content center:/
    /// </summary>
    public interface IPathResolver
    {
        /// <summary>
        /// Resolves the path given the filename
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        string ResolvePath(string filename);
    }
}
