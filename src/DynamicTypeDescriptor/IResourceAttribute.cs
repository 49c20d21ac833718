/*
 * Contract for attributes that name a resource base name, key prefix and assembly.
 */
namespace DynamicTypeDescriptor
{
    public interface IResourceAttribute
    {
        string BaseName { get; set; }
        string KeyPrefix { get; set; }
        string AssemblyFullName { get; set; }
    }
}
