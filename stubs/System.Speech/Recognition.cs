// Run-time stand-in of the speech recognizer (System.Speech.Recognition, which Mono lacks; the package the
// registry serves runs on Windows only) for plug-in 014. Grammars hold what they are built from and the
// engine holds the grammars it is given; no audio device is here, so the engine hears nothing.
using System;
using System.Collections.Generic;

namespace System.Speech.Recognition
{
    public enum RecognizeMode { Single = 0, Multiple = 1 }

    public class Choices
    {
        private readonly List<GrammarBuilder> cAlternatives = new List<GrammarBuilder>();

        public Choices() { }
        public Choices(params string[] phrases) { Add(phrases); }

        public void Add(params string[] phrases)
        {
            foreach (string lPhrase in phrases)
            {
                GrammarBuilder lBuilder = new GrammarBuilder();
                lBuilder.Append(lPhrase, 1, 1);
                cAlternatives.Add(lBuilder);
            }
        }

        public void Add(params GrammarBuilder[] alternateChoices) { cAlternatives.AddRange(alternateChoices); }
    }

    /// <summary>
    /// A sequence of parts (a phrase, choices, a semantic key or dictation), each with how often it may repeat.
    /// </summary>
    public class GrammarBuilder
    {
        private readonly List<Tuple<object, int, int>> cParts = new List<Tuple<object, int, int>>();

        public GrammarBuilder() { }
        public GrammarBuilder(GrammarBuilder builder, int minRepeat, int maxRepeat) { cParts.Add(Tuple.Create((object)builder, minRepeat, maxRepeat)); }

        public void Append(string phrase, int minRepeat, int maxRepeat) { cParts.Add(Tuple.Create((object)phrase, minRepeat, maxRepeat)); }
        public void Append(SemanticResultKey key) { cParts.Add(Tuple.Create((object)key, 1, 1)); }
        /// <summary>Free speech: SRGS's dictation rule.</summary>
        public void AppendDictation() { cParts.Add(Tuple.Create((object)"grammar:dictation", 1, 1)); }

        public static implicit operator GrammarBuilder(Choices choices)
        {
            GrammarBuilder lBuilder = new GrammarBuilder();
            lBuilder.cParts.Add(Tuple.Create((object)choices, 1, 1));
            return lBuilder;
        }
    }

    public class SemanticResultKey
    {
        private readonly string cKey;
        private readonly GrammarBuilder[] cBuilders;

        public SemanticResultKey(string semanticResultKey, params GrammarBuilder[] builders)
        {
            cKey = semanticResultKey;
            cBuilders = builders;
        }
    }

    public class Grammar
    {
        private readonly GrammarBuilder cBuilder;

        public Grammar(GrammarBuilder builder) { cBuilder = builder; }
    }

    // What a recognized phrase carries. Nothing is heard here, so none of these is made.
    public abstract class RecognitionEventArgs : EventArgs
    {
        internal RecognitionEventArgs() { }
        public RecognitionResult Result { get; }
    }

    public class SpeechRecognizedEventArgs : RecognitionEventArgs
    {
        private SpeechRecognizedEventArgs() { }
    }

    public class RecognizedPhrase
    {
        internal RecognizedPhrase() { }
        public SemanticValue Semantics { get; }
    }

    public sealed class RecognitionResult : RecognizedPhrase
    {
        private RecognitionResult() { }
    }

    /// <summary>
    /// A phrase's meaning: its value and its named parts.
    /// </summary>
    public sealed class SemanticValue
    {
        private readonly Dictionary<string, SemanticValue> cParts = new Dictionary<string, SemanticValue>();

        private SemanticValue() { }

        public object Value { get; }
        public int Count => cParts.Count;
        public bool ContainsKey(string key) => cParts.ContainsKey(key);
        public SemanticValue this[string key] => cParts[key];
    }

    public class SpeechRecognitionEngine
    {
        private readonly List<Grammar> cGrammars = new List<Grammar>();

#pragma warning disable CS0067 // nothing is heard, so no phrase is recognized
        public event EventHandler<SpeechRecognizedEventArgs> SpeechRecognized;
#pragma warning restore CS0067

        public void LoadGrammar(Grammar grammar) { cGrammars.Add(grammar); }

        /// <summary>No audio device is here: the input stays silent.</summary>
        public void SetInputToDefaultAudioDevice() { }

        /// <summary>Listens to the input against the loaded grammars; the silent input brings no phrase.</summary>
        public void RecognizeAsync(RecognizeMode mode) { }
    }
}
