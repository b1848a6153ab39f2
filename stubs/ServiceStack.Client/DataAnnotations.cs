// Stand-in for ServiceStack.Interfaces' DataAnnotations (PrimaryKey, AutoIncrement, AutoId, ForeignKey): markers on the DTO entities.
using System;

namespace ServiceStack.DataAnnotations
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class PrimaryKeyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class AutoIncrementAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class AutoIdAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ForeignKeyAttribute : Attribute
    {
        /// <summary>
        /// Ignores type, unlike ServiceStack, whose attribute keeps it as the referenced type.
        /// </summary>
        public ForeignKeyAttribute(Type type)
        {
        }
    }
}
