/*
 * Drives a command processor's undo and redo history, using a counter as the target. Increment
 * adds one and can be undone, while Clear sets the counter to zero and is irreversible. xUnit
 * builds a new class instance for each test, so each test starts with a zero counter, an empty
 * history and "inc" registered by the constructor.
 */
using System.Collections.Generic;
using UIT.Commands;
using Xunit;

namespace UIT.Tests
{
    public class Counter { public int Value; }

    /// <summary>
    /// Redo applies the step and Undo reverses it. Both cast the target to Counter, so running this
    /// command on any other object throws InvalidCastException.
    /// </summary>
    public class Increment : BaseCommand
    {
        public override CommandType CommandType { get { return CommandType.Undoable; } }
        public override void Redo() { ((Counter)target).Value++; }
        public override void Undo() { ((Counter)target).Value--; }
    }

    /// <summary>
    /// Marked Irreversible and given an empty Undo. The tests rely on the processor never undoing
    /// it, but clearing its history instead.
    /// </summary>
    public class Clear : BaseCommand
    {
        public override CommandType CommandType { get { return CommandType.Irreversible; } }
        public override void Redo() { ((Counter)target).Value = 0; }
        public override void Undo() { }
    }

    public class CommandTests
    {
        private readonly Counter counter = new Counter();
        private readonly CommandProcessor processor = new CommandProcessor();

        public CommandTests() { processor.Manager.RegisterCommand<Increment>("inc"); }

        private void Run(int times) { for (int i = 0; i < times; i++) processor.ExecuteCommand("inc", counter); }

        [Fact]
        public void ExecutesUndoesAndRedoesInOrder()
        {
            // Trace: three increments give 3, and two undos bring it to 1. One redo gives 2, and
            // one undone entry is still left, so redo stays enabled.
            Run(3);
            processor.Undo();
            processor.Undo();
            Assert.Equal(1, counter.Value);
            processor.Redo();
            Assert.Equal(2, counter.Value);
            Assert.True(processor.Redo_Enabled);
            Assert.Throws<KeyNotFoundException>(() => processor.Manager.GetCommand("unknown"));
        }

        [Fact]
        public void UndoWithNothingLeftToUndoDoesNothing()
        {
            // One increment and then two undos. The second undo has nothing to reverse, so the
            // counter stays at 0 instead of reaching -1, and the single undone entry can still be
            // redone.
            Run(1);
            processor.Undo();
            processor.Undo();
            Assert.Equal(0, counter.Value);
            processor.Redo();
            Assert.Equal(1, counter.Value);
        }

        [Fact]
        public void KeepsAtMostTwentyUndoableCommands()
        {
            // The test runs 25 increments but expects only the latest 20 to be undoable, so 20
            // undos stop at 25 - 20 = 5 with nothing left to undo.
            Run(25);
            for (int i = 0; i < 20; i++) processor.Undo();
            Assert.Equal(5, counter.Value);
            Assert.False(processor.Undo_Enabled);
        }

        [Fact]
        public void IrreversibleCommandClearsTheHistory()
        {
            Run(2);
            processor.ExecuteCommand(new Clear(), counter);
            Assert.False(processor.Undo_Enabled);
            Assert.False(processor.Redo_Enabled);
        }

        [Fact]
        public void NewCommandAfterUndoDropsWhatWasUndone()
        {
            // 3 - 2 + 1 = 2. The new command discards both undone entries, so only the first and
            // the newest increments remain, and two undos empty the history at 0.
            Run(3);
            processor.Undo();
            processor.Undo();
            Run(1);
            Assert.False(processor.Redo_Enabled);
            processor.Undo();
            processor.Undo();
            Assert.Equal(0, counter.Value);
            Assert.False(processor.Undo_Enabled);
        }
    }
}
