/*
 * Event argument type that carries no data beyond what EventArgs provides.
 */
using System;

namespace AlmeZo.GardeVan
{
    #region CustomizeEvent

    public class CustomizeEventArgs : EventArgs
    {
        public CustomizeEventArgs(){}
    }
    #endregion
}
