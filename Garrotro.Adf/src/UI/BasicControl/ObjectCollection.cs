using System.Collections;
using System;

namespace Garrotro.Adf.UI.BasicControl
{
    /// <summary>
    /// Representa un listado de items.
    /// </summary>   
    public class ObjectCollection : CollectionBase
    {
        #region Eventos

        #region AddEvent

        /// <summary>
        ///  Delegado para recibir los eventos de la collección de elementos cuando se adiciona un valor.
        /// </summary>
        /// <param name="sender">Objeto que lanza el evento.</param>
        /// <param name="e">Argumentos para el evento de tipo <see cref="ItemEventArgs"/>.</param>
        public delegate void ItemAddEventHandler(object sender, ItemEventArgs e);

        /// <summary>
        /// Evento disparado cuando se adiciona un valor en la colección de elementos.
        /// </summary>
        public event ItemAddEventHandler AddEvent;

        #endregion

        #region AddRangeEvent

        /// <summary>
        /// Delegado para recibir los eventos de la collección de elementos.
        /// </summary>
        /// <param name="sender">Objeto que lanza el evento.</param>
        /// <param name="e">Argumentos para el evento de tipo <see cref="ItemsEventArgs"/>.</param>
        public delegate void ItemAddRangeEventHandler(object sender, ItemsEventArgs e);

        /// <summary>
        /// Evento disparado cuando se adiciona un conjuntos de coleción de elementos.
        /// </summary>
        public event ItemAddRangeEventHandler AddRangeEvent;

        #endregion

        #region ClearEvent

        /// <summary>
        /// Evento disparado cuando se elimina toda la colección de elementos.
        /// </summary>
        public event EventHandler ClearEvent;

        #endregion

        #region ItemInsertEvent

        /// <summary>
        /// Delegado para recibir los eventos de la colección de datos cuando se inserta un elemento.
        /// </summary>
        /// <param name="sender">Objeto que lanza el evento.</param>
        /// <param name="e">Argumentos para el evento de tipo <see cref="ItemEventArgs"/>.</param>
        public delegate void ItemInsertEventHandler( object sender, ItemEventArgs e );

        /// <summary>
        /// Evento disparado cuando se inserta un elemento en la colección de obejos.
        /// </summary>
        public event ItemInsertEventHandler ItemInsertEvent;

        /// <summary>
        /// Nofifica del evento
        /// </summary>
        /// <param name="e">Argumentos recibidos por el evento.</param>
        private void RaiseItemInsertEvent( ItemEventArgs e )
        {
            // Raised synchronously; with no subscribers nothing happens.
            if ( ItemInsertEvent != null )
            {
                ItemInsertEvent( this, e );
            }
        }

        #endregion

        #region RemoveEvent

        /// <summary>
        /// Delegado para recibir los eventos de la coleccion de elementos cuando se remueve un elemento.
        /// </summary>
        /// <param name="sender">Objeto que lanza el evento.</param>
        /// <param name="e">Argumentos pasados al evento de tipo de <see cref="ItemEventArgs"/>.</param>
        public delegate void ItemRemoveEventHandler( object sender, ItemEventArgs e );

        /// <summary>
        /// Evento disparado cuando se remueve un elemento de la colección de elmentos.
        /// </summary>
        public event ItemRemoveEventHandler RemoveEvent;

        /// <summary>
        /// Nofitica del evento
        /// </summary>
        /// <param name="e">Argumentos recibidos por el evento.</param>
        private void RaiseRemoveEvent( ItemEventArgs e )
        {
            if ( RemoveEvent != null )
            {
                RemoveEvent( this, e );
            }
        }
        #endregion

        #region RemoveAtEvent

        /// <summary>
        /// Delegado para recibir los eventos de la coleccion de elementos cuando se remueve un elemento.
        /// </summary>
        /// <param name="sender">Objeto que lanza el evento.</param>
        /// <param name="e">Argumentos pasados al evento de tipo de <see cref="ItemEventArgs"/>.</param>
        public delegate void ItemRemoveAtEventHandler(object sender, ItemEventArgs e );

        /// <summary>
        /// Evento disparado cuando se remueve un elemento de la colección de elmentos.
        /// </summary>
        public event ItemRemoveAtEventHandler RemoveAtEvent;

        /// <summary>
        /// Nofitica del evento
        /// </summary>
        /// <param name="e">Argumentos recibidos por el evento.</param>
        private void RaiseRemoveAtEvent( ItemEventArgs e )
        {
            if ( RemoveAtEvent != null )
            {
                RemoveAtEvent( this, e );
            }
        }
        #endregion

        #region ClearEvents
        /// <summary>
        /// Nofitica del evento
        /// </summary>
        /// <param name="e">Argumentos recibidos por el evento.</param>
        private void RaiseClearEvent( EventArgs e )
        {
            if ( ClearEvent != null )
            {
                ClearEvent( this, e );
            }
        }

        #endregion

        #region AddRangeEvents
        /// <summary>
        /// Nofitica del evento
        /// </summary>
        /// <param name="e">Argumentos recibidos por el evento.</param>
        private void RaiseAddRangeEvent( ItemsEventArgs e )
        {
            if ( AddRangeEvent != null )
            {
                AddRangeEvent( this, e );
            }
        }

        #endregion

        #region AddEvents

        /// <summary>
        /// Nofitica del evento
        /// </summary>
        /// <param name="e">Argumentos recibidos por el evento.</param>
        private void RaiseAddEvent( ItemEventArgs e )
        {
            if ( AddEvent != null )
            {
                AddEvent( this, e );
            }
        }

        #endregion

        #endregion

        #region metodos
        /// <summary>
        /// Añade un elemento a la colección.
        /// </summary>
        /// <param name="item">El elemento a anexar a la colección.</param>
        public void Add( object item )
        {
            // Every change method raises its event before changing List. A handler sees the old
            // contents, and if it throws the list stays unchanged.
            RaiseAddEvent( new ItemEventArgs( item ) );
            List.Add( item );
        }

        /// <summary>
        /// Añade una rango de elementos a la colección
        /// </summary>
        /// <param name="items">Conjunto de elementos a anexar a la collección.</param>
        public void AddRange( object[] items )
        {
            // One event covers the whole array, then the items are added one by one. items must
            // not be null.
            RaiseAddRangeEvent( new ItemsEventArgs( items ) );
            foreach ( var item in items )
            {
                List.Add( item );
            }
        }

        /// <summary>
        /// Limpia la colección de elementos.
        /// </summary>
        public void Clear()
        {
            // Hides CollectionBase.Clear rather than overriding it. A call through a
            // CollectionBase reference clears without raising ClearEvent.
            RaiseClearEvent( EventArgs.Empty );
            List.Clear();
        }

        /// <summary>
        /// Remueve el objeto de la colección
        /// </summary>
        /// <param name="value">Valor a buscar para ser removido.</param>
        public void Remove( object value )
        {
            RaiseRemoveEvent( new ItemEventArgs( value ) );
            // The event fires even when value is not in the list.
            List.Remove( value );
        }

        /// <summary>
        /// Remueve un elemento de la colección
        /// </summary>
        /// <param name="index">Indice del elemento a ser removido.</param>
        public void RemoveAt( int index )
        {
            // Carries only the index, with Item null. Also hides CollectionBase.RemoveAt. An
            // out-of-range index throws after the event has already run.
            RaiseRemoveAtEvent( new ItemEventArgs{ Index = index } );
            List.RemoveAt( index );
        }

        /// <summary>
        /// inserta un elemento a la colección
        /// </summary>
        /// <param name="index">Indice donde se ubica el elemento a insertar.</param>
        /// <param name="item">El elemento a anexar.</param>
        public void Insert( int index, object item )
        {
            RaiseItemInsertEvent( new ItemEventArgs( index, item ) );
            List.Insert( index, item );
        }

        /// <summary>
        /// determina la posición del elemento
        /// </summary>
        /// <param name="item">el elemento a consultar en la colección.</param>
        /// <returns>el indice del elemento en la colección.</returns>
        public int IndexOf( object item )
        {
            return List.IndexOf( item );
        }

        /// <summary>
        /// determina si el elemento existe en la colección.
        /// </summary>
        /// <param name="item">El elemento a determinar si existe o no en la colección.</param>
        /// <returns>true si existe en la colecció, otherwise false.</returns>
        public bool Contains( object item )
        {
            return List.Contains( item );
        }

        /// <summary>
        /// indexador de la colección.
        /// </summary>
        /// <param name="index">Indice del elemento en la colección.</param>
        /// <returns>El elemento seleccionado.</returns>
        public object this[int index]
        {
            get
            {
                return List[index];
            }
            set
            {
                // Replacing an item through the indexer raises no event.
                List[index] = value;
            }
        }

        /// <summary>
        /// Busca un elemento en la colección con las siguientes condiciones.
        /// </summary>
        /// <param name="match">matching operation to use when searching for string, i.e. begins with</param>
        /// <returns>the index of the item found, if any</returns>
        public int Find(string match)
        {
            for ( int i = 0; i < List.Count; i++ )
            {
                // Case-sensitive, culture-sensitive prefix test; the first match wins and -1 means
                // none. An empty match returns 0 whenever the list has items, and a null item
                // throws.
                if ( List[ i ].ToString().StartsWith( match ) )
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Inicializa una nueva instancia de <see cref="ObjectCollection"/>.
        /// </summary>
        public ObjectCollection()
        {
            // El constructor
        }

        #endregion
    }
}
