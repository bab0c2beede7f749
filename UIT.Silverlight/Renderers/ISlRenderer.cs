/*
 * Renderer contracts exposing the produced element; the covariant generic form narrows Result to a
 * specific UIElement type.
 */
using System.Windows;
using UIT.Controls;

namespace UIT.Silverlight.Renderers
{
    public interface ISlRenderer : IControlRenderer
    {
        /// <summary>
        /// The rendered element.
        /// </summary>
        UIElement Result { get; }
    }

    public interface ISlRenderer<out T> : ISlRenderer
        where T : UIElement
    {
        new T Result { get; }
    }

}
