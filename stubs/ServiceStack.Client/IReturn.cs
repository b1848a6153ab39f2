// Stand-in for ServiceStack.Interfaces' IReturn / IReturn<T>: marks a request DTO and the type of its response.
namespace ServiceStack
{
    public interface IReturn
    {
    }

    public interface IReturn<T> : IReturn
    {
    }
}
