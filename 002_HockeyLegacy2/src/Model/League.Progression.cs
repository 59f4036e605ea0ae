using Hockey_Legacy_2.Enumerable;
using System;
using System.Linq;

namespace Hockey_Legacy_2.Model
{
    public static partial class League
    {
        static public void Progression()
        {
            float[] arr = new float[2];
            foreach (Skater s in SkaterList)
            {
                s.PreviousOverall = 0;
            }
            foreach (Goalie s in GoalieList)
            {
                s.PreviousOverall = 0;
            }
            foreach (Skater s in SkaterList.Where(x => x.Age >= 34).ToList())
            {
                if (s.Age == 34)
                {
                    arr[0] = 0.99f;
                    arr[1] = 0.98f;
                }
                if (s.Age == 35)
                {
                    arr[0] = 0.99f;
                    arr[1] = 0.98f;
                }
                if (s.Age == 36)
                {
                    arr[0] = 0.99f;
                    arr[1] = 0.97f;
                }
                if (s.Age == 37)
                {
                    arr[0] = 0.98f;
                    arr[1] = 0.97f;
                }
                if (s.Age == 38)
                {
                    arr[0] = 0.98f;
                    arr[1] = 0.97f;
                }
                if (s.Age > 38)
                {
                    arr[0] = 0.98f;
                    arr[1] = 0.96f;
                }
                if (s.Overall >= 88)
                {
                    if (Generator.Next(0, 2) == 1)
                    {
                        s.PreviousOverall = s.Overall;
                        s.OOffense = (int)Math.Round(s.OOffense * arr[0]);
                        s.ODefense = (int)Math.Round(s.ODefense * arr[0]);
                    }
                }
                else
                {
                    int a = Generator.Next(0, 3);
                    if (a == 1)
                    {
                        s.PreviousOverall = s.Overall;
                        s.OOffense = (int)Math.Round(s.Offense * arr[0]);
                        s.ODefense = (int)Math.Round(s.Defense * arr[0]);
                    }
                    if (a == 2)
                    {
                        s.PreviousOverall = s.Overall;
                        s.OOffense = (int)Math.Round(s.Offense * arr[1]);
                        s.ODefense = (int)Math.Round(s.Defense * arr[1]);
                    }
                }
            }
            foreach (Goalie g in GoalieList.Where(x => x.Age >= 34).ToList())
            {
                if (g.Age == 34)
                {
                    arr[0] = 0.99f;
                    arr[1] = 0.98f;
                }
                if (g.Age == 35)
                {
                    arr[0] = 0.99f;
                    arr[1] = 0.98f;
                }
                if (g.Age == 36)
                {
                    arr[0] = 0.99f;
                    arr[1] = 0.97f;
                }
                if (g.Age == 37)
                {
                    arr[0] = 0.98f;
                    arr[1] = 0.97f;
                }
                if (g.Age == 38)
                {
                    arr[0] = 0.98f;
                    arr[1] = 0.97f;
                }
                if (g.Age > 38)
                {
                    arr[0] = 0.98f;
                    arr[1] = 0.96f;
                }
                if (g.Offense >= 88)
                {
                    if (Generator.Next(0, 2) == 1)
                    {
                        g.PreviousOverall = g.Overall;
                        g.OOffense = (int)Math.Round(g.OOffense * arr[0]);
                    }
                }
                else
                {
                    int a = Generator.Next(0, 3);
                    if (a == 1)
                    {
                        g.PreviousOverall = g.Overall;
                        g.OOffense = (int)Math.Round(g.OOffense * arr[0]);
                    }
                    if (a == 2)
                    {
                        g.PreviousOverall = g.Overall;
                        g.OOffense = (int)Math.Round(g.OOffense * arr[1]);
                    }
                }
            }
            foreach (Skater s in SkaterList.Where(x => x.Age >= 26).ToList())
            {
                if (s.Motivation != 0)
                {
                    s.Motivation = Motivation.Exact;
                }
                if (s.PreviousOverall == 0)
                {
                    s.PreviousOverall = s.Overall;
                }
                s.Augmentation = ProgressionAugmentation(s);
            }
            foreach (Goalie g in GoalieList.Where(x => x.Age >= 26).ToList())
            {
                if (g.Motivation != 0)
                {
                    g.Motivation = Motivation.Exact;
                }
                if (g.YearStats != null)
                {
                    if (g.YearStats.GamePlayed >= 30)
                    {
                        if (g.PreviousOverall == 0)
                        {
                            g.PreviousOverall = g.Overall;
                        }
                        g.Augmentation = ProgressionAugmentation(g);
                    }
                }
            }
            foreach (Skater s in SkaterList.Where(x => x.Age <= 25 && x.Motivation != 0).ToList())
            {
                if (s.PreviousOverall == 0)
                {
                    s.PreviousOverall = s.Overall;
                }
                int a = ProgressionNaturelle(s, s.Overall);
                s.OOffense += (a);
                s.ODefense += (a);
            }
            foreach (Goalie g in GoalieList.Where(x => x.Age <= 25 && x.Motivation != 0).ToList())
            {
                if (g.PreviousOverall == 0)
                {
                    g.PreviousOverall = g.Overall;
                }
                int a = ProgressionNaturelle(g, g.Overall);
                g.OOffense += (a);
            }
        }
        static private int ProgressionNaturelle(Player p, int ovr)
        {
            int score = 0;
            int[] finalGood = GetGoodnessFromPotential(p.Potential, p.Position);
            int[] bias;

            int age = 26 - p.Age;
            if (age > 4)
            {
                age = 4;
            }
            if (Conv.ToInt(p.Potential) == Conv.ToInt(p.Goodness))
            {
                if (finalGood[0] != 0)
                {
                    bias = new int[] { 15, 30, 45, 60 };
                    float[] motivationFactors = new float[] { 1.3f, 1.2f, 1f, 0.6f, 0.35f };
                    for (int i = 0; i < bias.Length; i++)
                    {
                        bias[i] = Convert.ToInt32(bias[i] * motivationFactors[Conv.ToInt(p.Motivation) - 1]);
                    }
                    if (Generator.Next(0, 100) <= bias[age - 1])
                    {
                        score = 1;
                    }
                }
            }
            if (p.Overall >= 68)
            {
                if (Conv.ToInt(p.Potential) - Conv.ToInt(p.Goodness) == 1)
                {
                    int[] basePer = null;
                    int[] per = null;
                    int[] chance = new int[5];
                    if (p.Age == 25)
                    {
                        basePer = new int[] { 50, 30, 15, 5, 0 };
                    }
                    if (p.Age == 24)
                    {
                        basePer = new int[] { 30, 30, 25, 10, 5 };
                    }
                    if (p.Age == 23)
                    {
                        basePer = new int[] { 10, 25, 30, 25, 10 };
                    }
                    if (p.Age == 22)
                    {
                        basePer = new int[] { 10, 20, 35, 25, 10 };
                    }
                    if (p.Age <= 21)
                    {
                        basePer = new int[] { 5, 15, 40, 30, 10 };
                    }
                    if (p.Motivation == Motivation.Elite)
                    {
                        per = new int[] { 0, 0, 5, 40, 60 };
                    }
                    if (p.Motivation == Motivation.High)
                    {
                        per = new int[] { 5, 15, 20, 35, 25 };
                    }
                    if (p.Motivation == Motivation.Medium)
                    {
                        per = basePer;
                    }
                    if (p.Motivation == Motivation.Low)
                    {
                        per = new int[] { 25, 35, 20, 15, 5 };
                    }
                    if (p.Motivation == Motivation.Poor)
                    {
                        per = new int[] { 45, 35, 20, 0, 0 };
                    }
                    int p1 = Generator.Next(0, 200);
                    for (int i = 0; i < chance.Length; i++)
                    {
                        chance[i] = per[i] + basePer[i];
                    }
                    if (p1 <= chance[0])
                    {
                        score = 0;
                    }
                    else if (p1 > chance[0] && p1 <= chance[1] + chance[0])
                    {
                        score = 1;
                    }
                    else if (p1 > chance[1] + chance[0] && p1 <= chance[2] + chance[1] + chance[0])
                    {
                        score = 2;
                    }
                    else if (p1 > chance[2] + chance[1] + chance[0] && p1 <= chance[3] + chance[2] + chance[1] + chance[0])
                    {
                        score = 3;
                    }
                    else if (p1 > chance[3] + chance[2] + chance[1] + chance[0] && p1 <= chance[4] + chance[3] + chance[2] + chance[1] + chance[0])
                    {
                        score = 4;
                    }
                    if (p.Potential == 0 && p.Overall <= 90)
                    {
                        score += 2;
                    }
                    else if (p.Potential == Potential.Elite)
                    {
                        score += 1;
                    }
                }
                else if (Conv.ToInt(p.Potential) - Conv.ToInt(p.Goodness) == 2)
                {
                    int[] basePer = null;
                    int[] per = null;
                    int[] chance = new int[5];
                    if (p.Age == 25)
                    {
                        basePer = new int[] { 50, 30, 15, 5, 0 };
                    }
                    if (p.Age == 24)
                    {
                        basePer = new int[] { 30, 30, 25, 10, 5 };
                    }
                    if (p.Age == 23)
                    {
                        basePer = new int[] { 10, 25, 25, 30, 10 };
                    }
                    if (p.Age == 22)
                    {
                        basePer = new int[] { 10, 20, 25, 35, 10 };
                    }
                    if (p.Age <= 21)
                    {
                        basePer = new int[] { 5, 15, 30, 40, 10 };
                    }
                    if (p.Motivation == Motivation.Elite)
                    {
                        per = new int[] { 0, 0, 5, 45, 55 };
                    }
                    if (p.Motivation == Motivation.High)
                    {
                        per = new int[] { 5, 15, 20, 30, 30 };
                    }
                    if (p.Motivation == Motivation.Medium)
                    {
                        per = basePer;
                    }
                    if (p.Motivation == Motivation.Low)
                    {
                        per = new int[] { 35, 25, 20, 15, 5 };
                    }
                    if (p.Motivation == Motivation.Poor)
                    {
                        per = new int[] { 45, 35, 20, 0, 0 };
                    }
                    int p1 = Generator.Next(0, 200);
                    for (int i = 0; i < chance.Length; i++)
                    {
                        chance[i] = per[i] + basePer[i];
                    }
                    if (p1 <= chance[0])
                    {
                        score = 0;
                    }
                    else if (p1 > chance[0] && p1 <= chance[1] + chance[0])
                    {
                        score = 1;
                    }
                    else if (p1 > chance[1] + chance[0] && p1 <= chance[2] + chance[1] + chance[0])
                    {
                        score = 2;
                    }
                    else if (p1 > chance[2] + chance[1] + chance[0] && p1 <= chance[3] + chance[2] + chance[1] + chance[0])
                    {
                        score = 3;
                    }
                    else if (p1 > chance[3] + chance[2] + chance[1] + chance[0] && p1 <= chance[4] + chance[3] + chance[2] + chance[1] + chance[0])
                    {
                        score = 4;
                    }
                    if (p.Potential == 0)
                    {
                        score += 2;
                    }
                    else if (p.Potential == Potential.Elite)
                    {
                        score += 1;
                    }
                }
                else if (Conv.ToInt(p.Potential) - Conv.ToInt(p.Goodness) == 3)
                {
                    int[] basePer = null;
                    int[] per = null;
                    int[] chance = new int[6];
                    if (p.Age == 25)
                    {
                        basePer = new int[] { 50, 30, 15, 5, 0, 0 };
                    }
                    if (p.Age == 24)
                    {
                        basePer = new int[] { 30, 30, 25, 10, 5, 0 };
                    }
                    if (p.Age == 23)
                    {
                        basePer = new int[] { 10, 20, 25, 30, 10, 5 };
                    }
                    if (p.Age == 22)
                    {
                        basePer = new int[] { 10, 15, 25, 25, 15, 10 };
                    }
                    if (p.Age <= 21)
                    {
                        basePer = new int[] { 0, 10, 20, 30, 25, 15 };
                    }
                    if (p.Motivation == Motivation.Elite)
                    {
                        per = new int[] { 0, 0, 0, 30, 40, 30 };
                    }
                    if (p.Motivation == Motivation.High)
                    {
                        per = new int[] { 0, 10, 20, 25, 30, 15 };
                    }
                    if (p.Motivation == Motivation.Medium)
                    {
                        per = basePer;
                    }
                    if (p.Motivation == Motivation.Low)
                    {
                        per = new int[] { 35, 25, 20, 15, 5, 0 };
                    }
                    if (p.Motivation == Motivation.Poor)
                    {
                        per = new int[] { 45, 35, 20, 0, 0, 0 };
                    }
                    int p1 = Generator.Next(0, 200);
                    for (int i = 0; i < chance.Length; i++)
                    {
                        chance[i] = per[i] + basePer[i];
                    }
                    if (p1 <= chance[0])
                    {
                        score = 0;
                    }
                    else if (p1 > chance[0] && p1 <= chance[1] + chance[0])
                    {
                        score = 1;
                    }
                    else if (p1 > chance[1] + chance[0] && p1 <= chance[2] + chance[1] + chance[0])
                    {
                        score = 2;
                    }
                    else if (p1 > chance[2] + chance[1] + chance[0] && p1 <= chance[3] + chance[2] + chance[1] + chance[0])
                    {
                        score = 3;
                    }
                    else if (p1 > chance[3] + chance[2] + chance[1] + chance[0] && p1 <= chance[4] + chance[3] + chance[2] + chance[1] + chance[0])
                    {
                        score = 4;
                    }
                    else if (p1 > chance[4] + chance[3] + chance[2] + chance[1] + chance[0] && p1 <= chance[5] + chance[4] + chance[3] + chance[2] + chance[1] + chance[0])
                    {
                        score = 5;
                    }
                    if (p.Potential == 0)
                    {
                        score += 2;
                    }
                    else if (p.Potential == Potential.Elite)
                    {
                        score += 1;
                    }
                }
                else if (Conv.ToInt(p.Potential) - Conv.ToInt(p.Goodness) >= 4)
                {
                    int[] basePer = null;
                    int[] per = null;
                    int[] chance = new int[7];
                    if (p.Age == 25)
                    {
                        basePer = new int[] { 50, 30, 15, 5, 0, 0, 0 };
                    }
                    if (p.Age == 24)
                    {
                        basePer = new int[] { 25, 25, 25, 10, 10, 5, 0 };
                    }
                    if (p.Age == 23)
                    {
                        basePer = new int[] { 5, 15, 20, 20, 20, 15, 5 };
                    }
                    if (p.Age == 22)
                    {
                        basePer = new int[] { 0, 10, 25, 30, 20, 10, 5 };
                    }
                    if (p.Age <= 21)
                    {
                        basePer = new int[] { 0, 0, 15, 25, 30, 20, 10 };
                    }
                    if (p.Motivation == Motivation.Elite)
                    {
                        per = new int[] { 0, 0, 0, 0, 30, 40, 30 };
                    }
                    if (p.Motivation == Motivation.High)
                    {
                        per = new int[] { 0, 0, 10, 20, 25, 30, 15 };
                    }
                    if (p.Motivation == Motivation.Medium)
                    {
                        per = basePer;
                    }
                    if (p.Motivation == Motivation.Low)
                    {
                        per = new int[] { 30, 20, 20, 15, 10, 5, 0 };
                    }
                    if (p.Motivation == Motivation.Poor)
                    {
                        per = new int[] { 35, 25, 20, 15, 5, 0, 0 };
                    }
                    if (p.Potential == 0 || p.Potential == Potential.Elite)
                    {
                        basePer = new int[] { 0, 0, 15, 25, 30, 20, 10 };
                    }
                    int p1 = Generator.Next(0, 200);
                    for (int i = 0; i < chance.Length; i++)
                    {
                        chance[i] = per[i] + basePer[i];
                    }
                    if (p1 <= chance[0])
                    {
                        score = 0;
                    }
                    else if (p1 > chance[0] && p1 <= chance[1] + chance[0])
                    {
                        score = 1;
                    }
                    else if (p1 > chance[1] + chance[0] && p1 <= chance[2] + chance[1] + chance[0])
                    {
                        score = 2;
                    }
                    else if (p1 > chance[2] + chance[1] + chance[0] && p1 <= chance[3] + chance[2] + chance[1] + chance[0])
                    {
                        score = 3;
                    }
                    else if (p1 > chance[3] + chance[2] + chance[1] + chance[0] && p1 <= chance[4] + chance[3] + chance[2] + chance[1] + chance[0])
                    {
                        score = 4;
                    }
                    else if (p1 > chance[4] + chance[3] + chance[2] + chance[1] + chance[0] && p1 <= chance[5] + chance[4] + chance[3] + chance[2] + chance[1] + chance[0])
                    {
                        score = 5;
                    }
                    else if (p1 > chance[5] + chance[4] + chance[3] + chance[2] + chance[1] + chance[0] && p1 <= chance[6] + chance[5] + chance[4] + chance[3] + chance[2] + chance[1] + chance[0])
                    {
                        score = 6;
                    }
                    if (p.Potential == 0)
                    {
                        score += 2;
                    }
                    else if (p.Potential == Potential.Elite)
                    {
                        score += 1;
                    }
                }
            }
            else
            {
                float[] gd = new float[] { 0.95f, 0.8f, 0.65f, 0.4f, 0.2f };
                int finalPotential = GetGoodnessFromPotential(p.Potential, p.Position)[0];
                if (finalPotential==0)
                {
                    finalPotential= GetGoodnessFromPotential(p.Potential, p.Position)[1];
                }
                age = 26 - p.Age;
                if (age > 4)
                {
                    age = 4;
                }
                int final = 0;
                if (p.Potential == 0)
                {
                    final = 16 + age - Conv.ToInt(p.Motivation);
                }
                else if (p.Potential == Potential.Elite)
                {
                    final = 11 + age - Conv.ToInt(p.Motivation);
                }
                else if (p.Potential == Potential.Top6)
                {
                    final = 6 + age - Conv.ToInt(p.Motivation);
                }
                else if (p.Potential == Potential.Top9)
                {
                    final = 5 + age - Conv.ToInt(p.Motivation);
                }
                else
                {
                    final = 2 + age - Conv.ToInt(p.Motivation);
                }
                if (final < 1)
                {
                    final = 1;
                }
                if (Generator.Next(0, 10) <= 3)
                {
                    final += Generator.Next(1, 4);
                }
                final = Convert.ToInt16(final * gd[Conv.ToInt(p.Motivation) - 1]);
                score = final;
            }
            return score;
        }

        static private int[] GetGoodnessFromPotential(Potential p, Position po)
        {           
            int[] arr = new int[] { 0, 76 };
            if (po == Position.G)
            {
                if (p == 0)
                {
                    arr[0] = MAX_OVERALL_VALUE;
                    arr[1] = 100;
                }
                if (p == Potential.Elite)
                {
                    arr[0] = 88;
                    arr[1] = 92;
                }
                if (p == Potential.Top6)
                {
                    arr[0] = 85;
                    arr[1] = 87;
                }
                if (p == Potential.Top9)
                {
                    arr[0] = 82;
                    arr[1] = 84;
                }
                if (p == Potential.Bottom9)
                {
                    arr[0] = 79;
                    arr[1] = 81;
                }
                if (p == Potential.Depth)
                {
                    arr[0] = 77;
                    arr[1] = 78;
                }
            }
            if (po == Position.D)
            {
                arr = new int[] { 0, 75 };
                if (p == 0)
                {
                    arr[0] = MAX_OVERALL_VALUE;
                    arr[1] = 100;
                }
                if (p == Potential.Elite)
                {
                    arr[0] = 87;
                    arr[1] = 92;
                }
                if (p == Potential.Top6)
                {
                    arr[0] = 83;
                    arr[1] = 86;
                }
                if (p == Potential.Top9)
                {
                    arr[0] = 79;
                    arr[1] = 82;
                }
                if (p == Potential.Bottom9)
                {
                    arr[0] = 77;
                    arr[1] = 78;
                }
                if (p == Potential.Depth)
                {
                    arr[0] = 76;
                    arr[1] = 76;
                }
            }
            if (po != Position.G && po != Position.D)
            {
                arr = new int[] { 0, 76 };
                if (p == 0)
                {
                    arr[0] = MAX_OVERALL_VALUE;
                    arr[1] = 100;
                }
                if (p == Potential.Elite)
                {
                    arr[0] = 88;
                    arr[1] = 92;
                }
                if (p == Potential.Top6)
                {
                    arr[0] = 85;
                    arr[1] = 87;
                }
                if (p == Potential.Top9)
                {
                    arr[0] = 82;
                    arr[1] = 84;
                }
                if (p == Potential.Bottom9)
                {
                    arr[0] = 79;
                    arr[1] = 81;
                }
                if (p == Potential.Depth)
                {
                    arr[0] = 77;
                    arr[1] = 78;
                }
            }
            return arr;
        }

        static private int ProgressionAugmentation(Player p)
        {
            int result = 0;
            int goodness = 0;

            if (p.Position != Position.G)
            {
                float pts = 0;

                SkaterStats stat = ((Skater)p).GetThisYearStats();

                if (stat != null)
                {
                    if (stat.GamePlayed >= 60)
                    {
                        pts = ((((Skater)p).GetThisYearStats().Point) / (float)((Skater)p).GetThisYearStats().GamePlayed) * 82;
                    }
                }
                if (pts > 0)
                {
                    int[] minVal;
                    if (p.Position != Position.D)
                    {
                        minVal = new int[] { 95, 70, 50, 30, 15, 0 };
                    }
                    else
                    {
                        minVal = new int[] { 70, 40, 25, 15, 10, 0 };
                    }
                    if (pts >= minVal[0])
                    {
                        goodness = 7;
                    }
                    else if (pts < minVal[0] && pts >= minVal[1])
                    {
                        goodness = 6;
                    }
                    else if (pts < minVal[1] && pts >= minVal[2])
                    {
                        goodness = 5;
                    }
                    else if (pts < minVal[2] && pts >= minVal[3])
                    {
                        goodness = 4;
                    }
                    else if (pts < minVal[3] && pts >= minVal[4])
                    {
                        goodness = 3;
                    }
                    else if (pts < minVal[4] && pts >= minVal[5])
                    {
                        goodness = 2;
                    }
                    if (Conv.ToInt(p.Goodness) - goodness < 0)
                    {
                        result = 1;
                        if (goodness == 7)
                        {
                            if (p.Position != Position.D)
                            {
                                result += 1;
                            }
                        }
                    }
                    else if (Conv.ToInt(p.Goodness) - goodness > 0)
                    {
                        result = -1;
                    }
                }
            }
            else
            {
                GoalieStats stat = ((Goalie)p).YearStats;
                if (stat != null)
                {
                    if (stat.GamePlayed >= 30)
                    {
                        int[] minVal = new int[] { 930, 925, 918, 910, 900, 800 };
                        if (stat.SVS * 1000 >= minVal[0])
                        {
                            goodness = 7;
                        }
                        else if (stat.SVS * 1000 < minVal[0] && stat.SVS * 1000 >= minVal[1])
                        {
                            goodness = 6;
                        }
                        else if (stat.SVS * 1000 < minVal[1] && stat.SVS * 1000 >= minVal[2])
                        {
                            goodness = 5;
                        }
                        else if (stat.SVS * 1000 < minVal[2] && stat.SVS * 1000 >= minVal[3])
                        {
                            goodness = 4;
                        }
                        else if (stat.SVS * 1000 < minVal[3] && stat.SVS * 1000 >= minVal[4])
                        {
                            goodness = 3;
                        }
                        else if (stat.SVS * 1000 < minVal[4] && stat.SVS * 1000 >= minVal[5])
                        {
                            goodness = 2;
                        }
                        if (Conv.ToInt(p.Goodness) - goodness < 0)
                        {
                            result = 1;
                        }
                        else if (Conv.ToInt(p.Goodness) - goodness > 0)
                        {
                            result = -1;
                        }
                    }
                }
            }
            return result;
        }
        static public int CapIncrease()
        {
            return Convert.ToInt32(Generator.Next(1000, 3000) * 1000 * GameConfig.SalaryIncrease);
        }       
        static public void NewYear()
        {
            Year++;
            DayList.Clear();
            DayID = 0;
            AddDay(DayID);
            CreateRookie2();
            GameList.Clear();
            LoadGame();
            TheDraft = new Draft(PickList.Where(x => x.Year == Year + 1).ToList());
            FinalFour.Clear();
            PlayoffList.Clear();
            Notifications.RemoveAll(x => x.DayID > 6);
            foreach (Team t in TeamList)
            {
                t.AddStats();
                t.Stats = new TeamStats();
                t.LineUp.Update(true);
                t.Playoff = false;
            }
            foreach (Skater s in SkaterList)
            {
                s.NewYear();
            }
            foreach (Goalie g in GoalieList)
            {
                g.NewYear();
            }
            LotteryDone = false;
            DraftDone = false;
            TeamList.First(x => x.ID == USER_TEAM).GenerateNumber();            
            if ((Year - YEAR) >= MAX_YEAR)
            {
                GameOver = true;
            }
        }

        static public void Scout(int month)
        {
            if (ScoutMonth != month)
            {
                ScoutMonth = month;
                int scout = 0;
                if (month == 7 || month == 8 || month == 9)
                {
                    scout = 10;
                }
                else if (month == 10)
                {
                    scout = 20;
                }
                else if (month == 11)
                {
                    scout = 30;
                }
                else if (month == 12)
                {
                    scout = 40;
                }
                else if (month == 1)
                {
                    scout = 50;
                }
                else if (month == 2)
                {
                    scout = 60;
                }
                else if (month == 3)
                {
                    scout = 70;
                }
                else if (month == 4)
                {
                    scout = 80;
                }
                else if (month == 5)
                {
                    scout = 90;
                }
                else if (month == 6)
                {
                    scout = 100;
                }
                for (int i = 0; i < RookieList.Count; i++)
                {
                    //The scout grade is a % range many  (ex: 50 = 40% - 50%, 80 = 70% - 80%)
                    if (scout == 100)
                    {
                        RookieList[i].PointScout = RookieList[i].PointRecrue;
                    }
                    else
                    {
                        RookieList[i].PointScout = RookieList[i].PointRecrue * ((float)Generator.Next(scout - 10, scout) / 100f);
                    }
                }
            }
        }
    }
}
