using System.Collections.Generic;

namespace IxlaRen {
    /// <summary>
    /// Interface for graphs to represent its nodes' neighbours.
    /// </summary>
    public interface IHasNeighbours<T> {

        /// <summary>
        /// Gives the nodes adjacent to `node`, so search code can walk any graph type through this
        /// one method.
        /// </summary>
        IEnumerable<T> Neighbours(T node);
    }
}
