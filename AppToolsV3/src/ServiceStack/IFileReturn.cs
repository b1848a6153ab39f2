namespace ServiceStack
{
    /// <summary>
    /// A ServiceStack request whose response is a raw file stream rather than a serialized DTO.
    /// </summary>
    public interface IFileReturn : IReturn
    {
    }
}
