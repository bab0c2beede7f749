/*
 * Tests how RendererManager picks a renderer by control type, how a container with no renderer of
 * its own passes its children on to theirs, and how a key binding keeps its modifiers apart from
 * its key. The constructor builds a manager whose callback initializes renderers with that manager
 * and registers RecordingButtonRenderer for Button. xUnit makes a new class instance per test, so
 * each test gets a fresh manager.
 */
using System;
using System.Collections.Generic;
using UIT.Controls;
using UIT.Controls.Containers;
using UIT.Controls.Template;
using UIT.Events.Keyboard;
using Xunit;

namespace UIT.Tests
{
    /// <summary>Test helper: a renderer that records what it renders.</summary>
    public class RecordingButtonRenderer : ControlRenderer<Button>
    {
        /// <summary>
        /// Static, so it is shared by all instances and keeps entries between tests; a test that
        /// reads it clears it first.
        /// </summary>
        public static List<Button> Rendered = new List<Button>();
        public override void Render(Button control) { Rendered.Add(control); }
    }

    public class SpecialButton : Button { }

    public class RendererManagerTests
    {
        private readonly RendererManager manager;

        public RendererManagerTests()
        {
            RendererManager self = null;
            // The lambda reads self when it runs, not when it is created, so a renderer
            // initialized after this statement gets the finished manager; the check on
            // renderer.Manager depends on that.
            manager = self = new RendererManager((IRenderer renderer) => renderer.Initialize(self, null));
            manager.RegisterControlRenderer<RecordingButtonRenderer, Button>();
        }

        [Fact]
        public void GivesTheRegisteredRendererAlsoForSubclasses()
        {
            IControlRenderer renderer = manager.GetRenderer(new Button());
            Assert.IsType<RecordingButtonRenderer>(renderer);
            Assert.Same(manager, renderer.Manager);
            // SpecialButton has no registration of its own, yet the Button renderer is expected
            // for it too.
            Assert.IsType<RecordingButtonRenderer>(manager.GetRenderer(new SpecialButton()));
        }

        [Fact]
        public void UnknownContainerIsWalkedForItsChildren()
        {
            var panel = new StackPanel();
            var button = new Button();
            panel.Children.Add(button);
            IControlRenderer renderer = manager.GetRenderer(panel);
            Assert.IsType<UnkownControlRenderer>(renderer);
            // Cleared just before Render so that buttons recorded by earlier tests don't enter the
            // comparison.
            RecordingButtonRenderer.Rendered.Clear();
            renderer.Render(panel);
            Assert.Equal(new[] { button }, RecordingButtonRenderer.Rendered);
        }

        [Fact]
        public void UnregisteredTemplateThrows()
        {
            Assert.Throws<KeyNotFoundException>(() => manager.GetRenderer(new DataTemplate()));
        }

        [Fact]
        public void KeyCommandBindingKeepsKeyAndModifiersApart()
        {
            // Modifiers are written after Key, and the key code read back through the Keys.KeyCode
            // mask must stay 'A'; the second write must replace Control|Shift with Alt rather than
            // add to them.
            var binding = new KeyCommandBinding { Key = (Keys)'A' };
            binding.Modifiers = KeyModifiers.Control | KeyModifiers.Shift;
            Assert.Equal((Keys)'A', binding.Key & Keys.KeyCode);
            Assert.Equal(KeyModifiers.Control | KeyModifiers.Shift, binding.Modifiers);
            binding.Modifiers = KeyModifiers.Alt;
            Assert.Equal(KeyModifiers.Alt, binding.Modifiers);
            Assert.Equal((Keys)'A', binding.Key & Keys.KeyCode);
        }
    }
}
