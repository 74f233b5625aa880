/*
 * Holds the fixed table of 97 cards, each built from two strings, a colour and a scenery, created
 * once and shared as a singleton. The table is grouped by colour in the order red, blue, green,
 * purple, yellow, and the count constants describe those groups. Each colour getter copies its
 * group into a new array by offset and count, and CheckCards logs the size and the first and last
 * names of every group so the boundaries can be checked by eye.
 */
using UnityEngine;

namespace ZalveNix
{
    public sealed class CardStore
    {
        /// <summary>
        /// Private, so the only instance is the one made by the static field below.
        /// </summary>
        private CardStore ()
        {
            // Each colour block must stay contiguous and in this order, since the getters slice by
            // position alone and never read the colour field. CardInfo.cardIndex also points into
            // this array, so inserting an entry shifts every later card.
            cards = new Card[]
            {
                new Card("tiger", "老虎", CardColor.Red, Scenery.Forest),
                new Card("dog", "狗", CardColor.Red, Scenery.Forest),
                new Card("zalvenix", "魔法兔", CardColor.Red, Scenery.None),
                new Card("taxi", "出租车", CardColor.Red, Scenery.None),                
                new Card("motorcycle", "摩托车", CardColor.Red, Scenery.None),                
                new Card("bike", "自行车", CardColor.Red, Scenery.None),                
                new Card("truck", "卡车", CardColor.Red, Scenery.None),                
                new Card("bus", "巴士", CardColor.Red, Scenery.None),                
                new Card("police car", "警车", CardColor.Red, Scenery.None),                
                new Card("wolf", "狼", CardColor.Red, Scenery.Forest),                
                new Card("cat", "猫", CardColor.Red, Scenery.None),                
                new Card("lion", "狮子", CardColor.Red, Scenery.Forest),                
                new Card("deer", "鹿", CardColor.Red, Scenery.Forest),                
                new Card("rabbit", "兔子", CardColor.Red, Scenery.None),

                new Card("crocodile", "鳄鱼", CardColor.Blue, Scenery.None),
                new Card("space shuttle", "航天飞机", CardColor.Blue, Scenery.None),
                new Card("duck", "鸭子", CardColor.Blue, Scenery.None),
                new Card("snow mountain", "雪山", CardColor.Blue, Scenery.None),
                new Card("penguin", "企鹅", CardColor.Blue, Scenery.None),
                new Card("Statue of Liberty", "自由女神像", CardColor.Blue, Scenery.None),
                new Card("fighter plane", "战斗机", CardColor.Blue, Scenery.None),
                new Card("hippo", "河马", CardColor.Blue, Scenery.Forest),
                new Card("helicopter", "直升机", CardColor.Blue, Scenery.None),
                new Card("Eiffel Tower", "埃菲尔铁塔", CardColor.Blue, Scenery.None),
                new Card("crane", "鹤", CardColor.Blue, Scenery.None),
                new Card("digger", "挖掘机", CardColor.Blue, Scenery.None),
                new Card("sea horse", "海马", CardColor.Blue, Scenery.Sea),
                new Card("seagull", "海鸥", CardColor.Blue, Scenery.None),
                new Card("eagle", "鹰", CardColor.Blue, Scenery.None),
                new Card("earth", "地球", CardColor.Blue, Scenery.None),
                new Card("hot air balloon", "热气球", CardColor.Blue, Scenery.None),
                new Card("rocket", "火箭", CardColor.Blue, Scenery.None),

                new Card("snake", "蛇", CardColor.Green, Scenery.None),
                new Card("ladybug", "七星瓢虫", CardColor.Green, Scenery.None),
                new Card("ant", "蚂蚁", CardColor.Green, Scenery.None),
                new Card("cow", "奶牛", CardColor.Green, Scenery.Forest),
                new Card("mantis", "螳螂", CardColor.Green, Scenery.None),
                new Card("wasp", "黄蜂", CardColor.Green, Scenery.None),
                new Card("dragonfly", "蜻蜓", CardColor.Green, Scenery.None),
                new Card("frog", "青蛙", CardColor.Green, Scenery.None),
                new Card("ambulance", "救护车", CardColor.Green, Scenery.None),
                new Card("hoist", "吊车", CardColor.Green, Scenery.None),
                new Card("goat", "山羊", CardColor.Green, Scenery.Forest),
                new Card("pig", "猪", CardColor.Green, Scenery.Forest),
                new Card("rooster", "公鸡", CardColor.Green, Scenery.None),
                new Card("sheep", "绵羊", CardColor.Green, Scenery.Forest),
                new Card("zebra", "斑马", CardColor.Green, Scenery.Forest),
                new Card("rhino", "犀牛", CardColor.Green, Scenery.Forest),
                new Card("parrot", "鹦鹉", CardColor.Green, Scenery.None),
                new Card("butterfly", "蝴蝶", CardColor.Green, Scenery.None),
                new Card("SUV", "越野车", CardColor.Green, Scenery.None),

                new Card("shark", "鲨鱼", CardColor.Purple, Scenery.Sea),                
                new Card("tornado", "龙卷风", CardColor.Purple, Scenery.None),                
                new Card("manta ray", "魔鬼鱼", CardColor.Purple, Scenery.Sea),                
                new Card("lionfish", "狮子鱼", CardColor.Purple, Scenery.Sea),                
                new Card("crow", "乌鸦", CardColor.Purple, Scenery.None),                
                new Card("solar system", "太阳系", CardColor.Purple, Scenery.None),                
                new Card("clownfish", "小丑鱼", CardColor.Purple, Scenery.Sea),                
                new Card("jellyfish", "水母", CardColor.Purple, Scenery.Sea),                
                new Card("lightning", "闪电", CardColor.Purple, Scenery.None),                
                new Card("turtle", "海龟", CardColor.Purple, Scenery.Sea),                
                new Card("fireworks", "烟花", CardColor.Purple, Scenery.None),                
                new Card("fire", "火", CardColor.Purple, Scenery.None),                
                new Card("squid", "乌贼", CardColor.Purple, Scenery.Sea),                
                new Card("bat", "蝙蝠", CardColor.Purple, Scenery.None),                
                new Card("owl", "猫头鹰", CardColor.Purple, Scenery.None),                
                new Card("whale", "鲸鱼", CardColor.Purple, Scenery.Sea),                
                new Card("dolphin", "海豚", CardColor.Purple, Scenery.Sea),                
                new Card("ship", "轮船", CardColor.Purple, Scenery.None),                
                new Card("starfish", "海星", CardColor.Purple, Scenery.Sea),                
                new Card("polar bear", "北极熊", CardColor.Purple, Scenery.None),

                new Card("crab", "螃蟹", CardColor.Yellow, Scenery.None),
                new Card("robot", "机器人", CardColor.Yellow, Scenery.None),
                new Card("carnotaurus", "牛龙", CardColor.Yellow, Scenery.Forest),
                new Card("elephant", "大象", CardColor.Yellow, Scenery.Forest),
                new Card("volcano", "火山", CardColor.Yellow, Scenery.None),
                new Card("parasaurolophus", "副栉龙", CardColor.Yellow, Scenery.Forest),
                new Card("horse", "马", CardColor.Yellow, Scenery.Forest),
                new Card("roach", "蟑螂", CardColor.Yellow, Scenery.None),
                new Card("tractor", "拖拉机", CardColor.Yellow, Scenery.None),
                new Card("triceratops", "三角龙", CardColor.Yellow, Scenery.Forest),
                new Card("spinosaurus", "棘背龙", CardColor.Yellow, Scenery.Forest),
                new Card("brontosaurus", "雷龙", CardColor.Yellow, Scenery.Forest),
                new Card("stegosaurus", "剑龙", CardColor.Yellow, Scenery.Forest),
                new Card("velociraptor", "迅猛龙", CardColor.Yellow, Scenery.Forest),
                new Card("pterosaur", "翼龙", CardColor.Yellow, Scenery.Forest),
                new Card("camel", "骆驼", CardColor.Yellow, Scenery.Forest),
                new Card("fire truck", "消防车", CardColor.Yellow, Scenery.None),
                new Card("lizard", "蜥蜴", CardColor.Yellow, Scenery.None),
                new Card("ankylosaur", "甲龙", CardColor.Yellow, Scenery.Forest),
                new Card("tank", "坦克", CardColor.Yellow, Scenery.None),
                new Card("tyrannosaurus", "霸王龙", CardColor.Yellow, Scenery.None),
                new Card("scorpion", "蝎子", CardColor.Yellow, Scenery.None),
                new Card("car", "小轿车", CardColor.Yellow, Scenery.None),
                new Card("spider", "蜘蛛", CardColor.Yellow, Scenery.None),
                new Card("sparrow", "麻雀", CardColor.Yellow, Scenery.None),
                new Card("Labi Baby", "拉比熊", CardColor.Yellow, Scenery.None)
            };
        }

        /// <summary>
        /// C# runs a static initialiser once per type, so every caller shares this one table, built
        /// on first use of the class.
        /// </summary>
        private static readonly CardStore _instance = new CardStore();
        /// <summary>
        /// The only way in; CardInfo.GetCard reads cards through it.
        /// </summary>
        public static CardStore Instance{ get { return _instance; } }

        /// <summary>
        /// readonly fixes which array is held; its elements can still be assigned through this
        /// field.
        /// </summary>
        public readonly Card[] cards;

        /// <summary>
        /// The five counts must add up to cards.Length: 14+18+19+20+26 = 97. A mismatch makes a
        /// slice run short or past the end.
        /// </summary>
        public const int kRedCardCount = 14;
        /// <summary>
        /// Blue covers indices 14 to 31.
        /// </summary>
        public const int kBlueCardCount = 18;
        /// <summary>
        /// Green covers indices 32 to 50.
        /// </summary>
        public const int kGreenCardCount = 19;
        /// <summary>
        /// Purple covers indices 51 to 70.
        /// </summary>
        public const int kPurpleCardCount = 20;
        public const int kYellowCardCount = 26;
        /// <summary>
        /// Red is the first block, so it starts at index 0 and covers 0 to 13.
        /// </summary>
        public Card[] GetRedCards()
        {
            return GetSubCards(0, kRedCardCount);
        }

        public Card[] GetBlueCards()
        {
            // Blue starts right after red, at index 14.
            return GetSubCards(kRedCardCount, kBlueCardCount);
        }

        /// <summary>
        /// The start is the red and blue counts together (14+18 = 32).
        /// </summary>
        public Card[] GetGreenCards()
        {
            int start = kRedCardCount + kBlueCardCount;
            return GetSubCards(start, kGreenCardCount);
        }

        /// <summary>
        /// Start = red + blue + green = 14+18+19 = 51.
        /// </summary>
        public Card[] GetPurpleCards()
        {
            int start = kRedCardCount + kBlueCardCount + kGreenCardCount;
            return GetSubCards(start, kPurpleCardCount);
        }

        /// <summary>
        /// Start = 14+18+19+20 = 71. Adding 26 yellow cards ends at index 96, the last entry.
        /// </summary>
        public Card[] GetYellowCards()
        {
            int start = kRedCardCount + kBlueCardCount + kGreenCardCount + kPurpleCardCount;
            return GetSubCards(start, kYellowCardCount);
        }

        /// <summary>
        /// Returns a new array on every call, so changing its slots leaves the cards table as it
        /// was.
        /// </summary>
        Card[] GetSubCards(int startIndex, int count)
        {
            Card[] subCards = new Card[count];
            // count runs down to zero while i walks the output; e.g. GetBlueCards passes (14, 18),
            // copying cards[14] through cards[31] into slots 0 to 17. A count of zero gives an
            // empty array, and a negative count makes the array allocation throw OverflowException
            // first.
            for (int i = 0; count > 0; i++, count--)
            {
                // startIndex++ reads and then advances, so each pass takes the next source slot;
                // an index past 96 throws IndexOutOfRangeException.
                subCards[i] = cards[startIndex++];
            }
            return subCards;
        }

        public static string cardDownloadLink
        {
            get {
                // Returns the same constant string on every read.
                return "http://www.cards.example/cards/";
            }
        }

        public static void CheckCards()
        {
            // Colour headers go through Debug.LogError and the details through Debug.Log, so the
            // headers show as errors in the console.
            Debug.LogError("Red");
            PrintCardsInfo(Instance.GetRedCards());
            Debug.LogError("Blue");
            PrintCardsInfo(Instance.GetBlueCards());
            Debug.LogError("Green");
            PrintCardsInfo(Instance.GetGreenCards());
            Debug.LogError("Purple");
            PrintCardsInfo(Instance.GetPurpleCards());
            Debug.LogError("Yellow");
            PrintCardsInfo(Instance.GetYellowCards());
        }

        /// <summary>
        /// Logs the count and the names at the first and last slots, e.g. red from the tiger entry
        /// to the rabbit entry; an empty array would throw at cards[0].
        /// </summary>
        static void PrintCardsInfo(Card[] cards)
        {
            Debug.Log("Cards count: " + cards.Length);
            Debug.Log("First: " + cards[0].name);
            Debug.Log("Last: " + cards[cards.Length-1].name);
        }
    }
}
