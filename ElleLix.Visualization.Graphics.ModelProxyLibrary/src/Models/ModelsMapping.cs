/*
 * Holds the fixed table linking each contract interface to a function that builds its model
 * service from a binding and address. Callers can look up an entry by contract type or list every
 * mapped contract.
 */
using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace ElleLix.Visualization.Graphics.ModelProxyLibrary.Models
{
    static class ModelsMapping
    {
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static Type[] GetAllMappingContractsType()
        {
            return MappingTable.Select(mapping =>
            {
                Type t = mapping.GetType();
                // Each entry is a TypesMapping<X>, so the first generic argument is X; the table
                // yields IAlarmControlViewModel and ISecurityProxy.
                return t.GetGenericArguments()[0];
            }).ToArray();
        }

        public static TypesMapping<T> GetMapping<T>()
            where T : IDisposable
        {
            foreach (object item in MappingTable)
            {
                // An unmapped T matches no entry, so null is returned.
                TypesMapping<T> mapping = item as TypesMapping<T>;

                if (mapping != null && mapping.ModelType == typeof(T).Name)
                {
                    return mapping;
                }
            }

            return null;
        }

        static readonly object[] MappingTable = new object[]
        {
            new TypesMapping<IAlarmControlViewModel>((Binding binding, EndpointAddress addr) => new AlarmControlViewModelService(binding, addr, true, false)),
            new TypesMapping<ISecurityProxy>((Binding binding, EndpointAddress addr) => new SecurityProxyModelService(binding, addr)),
        };
    }
}
