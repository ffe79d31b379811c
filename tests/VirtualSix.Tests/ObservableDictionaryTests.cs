using System.Collections.Generic;
using System.Collections.Specialized;
using MHxD;
using VirtualSix;
using Xunit;

namespace VirtualSix.Tests
{
    /// <summary>
    /// The notifications a control bound to a switch foreground (DictSwitchForeground[name]) repaints on.
    /// </summary>
    public class ObservableDictionaryTests
    {
        private readonly ObservableDictionary<string, eLedColours> dictionary = new ObservableDictionary<string, eLedColours>();
        private readonly List<NotifyCollectionChangedEventArgs> collectionChanges = new List<NotifyCollectionChangedEventArgs>();
        private readonly List<string> propertyChanges = new List<string>();

        public ObservableDictionaryTests()
        {
            dictionary.CollectionChanged += (sender, e) => collectionChanges.Add(e);
            dictionary.PropertyChanged += (sender, e) => propertyChanges.Add(e.PropertyName);
        }

        [Fact]
        public void SettingANewKeyAddsItAndTellsTheBindings()
        {
            dictionary["MenuSwButtonForeground"] = eLedColours.TRI_SW_COLOUR_WHITE;

            Assert.Equal(eLedColours.TRI_SW_COLOUR_WHITE, dictionary["MenuSwButtonForeground"]);
            NotifyCollectionChangedEventArgs change = Assert.Single(collectionChanges);
            Assert.Equal(NotifyCollectionChangedAction.Add, change.Action);
            Assert.Equal(new KeyValuePair<string, eLedColours>("MenuSwButtonForeground", eLedColours.TRI_SW_COLOUR_WHITE), change.NewItems[0]);
            Assert.Contains("Item[]", propertyChanges);
            Assert.Contains("Count", propertyChanges);
        }

        [Fact]
        public void ChangingAValueReplacesItWithTheOldOneReported()
        {
            dictionary["MenuSwButtonForeground"] = eLedColours.TRI_SW_COLOUR_OFF;
            collectionChanges.Clear();
            propertyChanges.Clear();

            dictionary["MenuSwButtonForeground"] = eLedColours.TRI_SW_COLOUR_RED;

            NotifyCollectionChangedEventArgs change = Assert.Single(collectionChanges);
            Assert.Equal(NotifyCollectionChangedAction.Replace, change.Action);
            Assert.Equal(new KeyValuePair<string, eLedColours>("MenuSwButtonForeground", eLedColours.TRI_SW_COLOUR_RED), change.NewItems[0]);
            Assert.Equal(new KeyValuePair<string, eLedColours>("MenuSwButtonForeground", eLedColours.TRI_SW_COLOUR_OFF), change.OldItems[0]);
            Assert.Contains("Item[]", propertyChanges);
            Assert.DoesNotContain("Count", propertyChanges);
        }

        [Fact]
        public void SettingTheSameValueAgainChangesNothing()
        {
            dictionary["MenuSwButtonForeground"] = eLedColours.TRI_SW_COLOUR_RED;
            collectionChanges.Clear();
            propertyChanges.Clear();

            dictionary["MenuSwButtonForeground"] = eLedColours.TRI_SW_COLOUR_RED;

            Assert.Empty(collectionChanges);
            Assert.Empty(propertyChanges);
        }

        [Fact]
        public void RemovingAndClearingAreReported()
        {
            dictionary.Add("MenuSwButtonForeground", eLedColours.TRI_SW_COLOUR_RED);
            dictionary.Add("ApplySwButtonForeground", eLedColours.TRI_SW_COLOUR_WHITE);
            collectionChanges.Clear();

            Assert.False(dictionary.Remove("BackSwButtonForeground"));
            Assert.Empty(collectionChanges);
            Assert.True(dictionary.Remove("MenuSwButtonForeground"));
            dictionary.Clear();

            Assert.Equal(2, collectionChanges.Count);
            Assert.Equal(NotifyCollectionChangedAction.Remove, collectionChanges[0].Action);
            Assert.Equal(new KeyValuePair<string, eLedColours>("MenuSwButtonForeground", eLedColours.TRI_SW_COLOUR_RED), collectionChanges[0].OldItems[0]);
            Assert.Equal(NotifyCollectionChangedAction.Reset, collectionChanges[1].Action);
            Assert.Empty(dictionary);
        }
    }
}
