/*
 * Base class for domain objects compared by identity. Two instances are equal when they share a
 * concrete type and both have a set Guid Id that matches. Proxy subclasses count as their base
 * type. Equals, the == and != operators and GetHashCode all go through GetUnproxiedType, so a
 * proxy and a plain instance of the same type and Id compare and hash alike.
 */
using Dashboard.Domain.Interfaces;
using System;

namespace Dashboard.Domain
{
    public abstract class Entity : IEntityIdentifier
    {
        public virtual Guid Id { get; set; }

        protected Entity() { }
        protected Entity(Guid id)
        {
            Id = id;
        }

        public override bool Equals(object obj)
        {
            var item = obj as Entity;

            if (item == null)
            {
                return false;
            }

            if (ReferenceEquals(this, item))
            {
                return true;
            }

            // Proxy wrappers are reduced to their base class first, so a proxy and a plain object
            // of that class can still match.
            if (GetUnproxiedType(this) != GetUnproxiedType(item))
            {
                return false;
            }

            // An unset Id means the entity has no identity yet, so only the same reference counts
            // as equal.
            if (Id.Equals(default(Guid)) || item.Id.Equals(default(Guid)))
            {
                return false;
            }

            return Id.Equals(item.Id);
        }

        public static bool operator ==(Entity a, Entity b)
        {
            if (a is null && b is null)
            {
                return true;
            }

            if (a is null || b is null)
            {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(Entity a, Entity b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            // Hashes the type name joined with the Id text, using the same unproxied type as
            // Equals so equal entities hash alike.
            return (GetUnproxiedType(this).ToString() + Id).GetHashCode();
        }

        internal static Type GetUnproxiedType(object obj)
        {
            var type = obj.GetType();
            var typeString = type.ToString();
            // Type names in the Castle proxies namespace, or ending in Proxy, map to their base
            // type.
            if (typeString.Contains("Castle.Proxies.") || typeString.EndsWith("Proxy"))
            {
                return type.BaseType;
            }

            return type;
        }
    }
}
