/*
 * Exposes an optional tenant Guid, read-only through this interface.
 */
using System;

namespace VelriTec
{
    public interface IMultiTenant
    {
        Guid? TenantId { get; }
    }
}
