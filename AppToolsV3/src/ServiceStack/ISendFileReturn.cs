/*
 * A ServiceStack return-typed request that also carries a file path.
 */
namespace ServiceStack
{
    public interface ISendFileReturn : IReturn
    {
        string FilePath { get; set; }
    }
}
