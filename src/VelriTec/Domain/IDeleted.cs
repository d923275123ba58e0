/*
 * A nullable soft-delete flag for domain entities.
 */
namespace VelriTec.Domain
{
    public interface IDeleted
    {
        bool? IsDeleted { get; set; }
    }
}
