/*
 * Generic base that gives a DTO an Id of any type.
 */
namespace VelriTec.Application
{
    public class EntityDto<T>
    {
        public T Id { get; set; }
    }
}
