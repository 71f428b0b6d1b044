using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WebAppWebApi.Models
{
    /// <summary>
    /// Defines a public dao generic interface with async methods.
    /// </summary>
    public interface IDao<T> : IDisposable
    {
        #region IDao methods
        /// <summary>
        /// Creates the specified model.
        /// </summary>
        /// <returns>The model.</returns>
        /// <param name="model">Model.</param>
        T Create(T model);

        /// <summary>
        /// Update the specified model.
        /// </summary>
        /// <returns>The update.</returns>
        /// <param name="model">Model.</param>
        T Update(T model);

        /// <summary>
        /// Returns all.
        /// </summary>
        /// <returns>The all.</returns>
        IEnumerable<T> All();

        /// <summary>
        /// Find the specified keys.
        /// </summary>
        /// <returns>The find.</returns>
        /// <param name="keys">Keys.</param>
        T Find(params object[] keys);

        /// <summary>
        /// Delete the specified keys.
        /// </summary>
        /// <returns>The delete.</returns>
        /// <param name="keys">Keys.</param>
        bool Delete(params object[] keys);
        #endregion

        #region Async IDao methods
        /// <summary>
        /// Create with Asynchronous method.
        /// </summary>
        /// <returns>The create asynchronous.</returns>
        /// <param name="model">Model.</param>
        Task<T> CreateAsync(T model);

        /// <summary>
        /// Update with Asynchronous method.
        /// </summary>
        /// <returns>The update asynchronous.</returns>
        /// <param name="model">Model.</param>
        Task<T> UpdateAsync(T model);

        /// <summary>
        /// All with Asynchronous method.
        /// </summary>
        /// <returns>The asynchronous.</returns>
        Task<IEnumerable<T>> AllAsync();

        /// <summary>
        /// find with Asynchronous method.
        /// </summary>
        /// <returns>The asynchronous.</returns>
        /// <param name="keys">Keys.</param>
        Task<T> FindAsync(params object[] keys);

        /// <summary>
        /// Delete with Asynchronous method.
        /// </summary>
        /// <returns>The asynchronous.</returns>
        /// <param name="keys">Keys.</param>
        Task<bool> DeleteAsync(params object[] keys);
        #endregion
    }
}
