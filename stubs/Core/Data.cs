// Stand-in for the host program's data model (the Workbench's), not the host's code: a project
// holds named properties in data containers, a data reference points at one container, and a
// context hands out the project and the container locks.
using System;
using System.Collections.Generic;
using System.Threading;
using Melmedex.Core.CoreServices;
using Melmedex.Core.Data;

namespace Melmedex.Core.Data
{
    public class DataContainer
    {
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>();
    }

    public class DataReference
    {
        public DataReference(DataContainer container) { Container = container; }
        public DataContainer Container { get; private set; }
    }
}

namespace Melmedex.Core.CoreServices
{
    public class Project
    {
        /// <summary>The property's value, or null when the container has none of that name.</summary>
        public object GetProperty(DataReference reference, string name)
        {
            object value;
            return reference.Container.Properties.TryGetValue(name, out value) ? value : null;
        }

        public void SetProperty(DataReference reference, string name, object value)
        {
            reference.Container.Properties[name] = value;
        }
    }
}

namespace Melmedex.Core.Commands
{
    public interface IFullContext
    {
        Project Project { get; }
        IDisposable ContainerReadLock(DataContainer container);
    }

    public class FullContext : IFullContext
    {
        public FullContext(Project project) { Project = project; }
        public Project Project { get; private set; }

        public IDisposable ContainerReadLock(DataContainer container)
        {
            return new ContainerLock(container);
        }

        private class ContainerLock : IDisposable
        {
            private readonly object _container;
            public ContainerLock(object container) { _container = container; Monitor.Enter(container); }
            public void Dispose() { Monitor.Exit(_container); }
        }
    }
}
