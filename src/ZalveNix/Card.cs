/*
 * Immutable description of a card: its name, Chinese name, color and scenery, all fixed at
 * construction through readonly fields.
 */
using UnityEngine;

namespace ZalveNix
{
    public class Card
    {
        public readonly string name;
        public readonly string chineseName;
        public readonly CardColor color;
        public readonly Scenery scenery;

        public Card(string name, string chineseName, CardColor color, Scenery scenery)
        {
            this.name = name;
            this.chineseName = chineseName;
            this.color = color;
            this.scenery = scenery;
        }
    }
}
