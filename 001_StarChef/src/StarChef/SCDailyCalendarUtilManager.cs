/*
 * Chooses a difficulty value from 1 to 4 for the next daily calendar goal, based on the values
 * already assigned to earlier days. GetNextGoalDifficulty stores the given map in dayWiseMap,
 * which both private rules read. It then uses a streak rule weighted by mEasyGoalFactor, or a
 * quota rule when the event manager reports an easy percentage above zero. Map values must be
 * boxed ints; values of zero or below are skipped.
 */
using UnityEngine;
using System.Collections;
using Neuron;

using System.Collections.Specialized;

namespace StarChef
{
    public class SCDailyCalendarUtilManager 
    {

        static readonly SCDailyCalendarUtilManager instance = new SCDailyCalendarUtilManager();

        private float mEasyGoalFactor;

        /// <summary>
        /// Set on every GetNextGoalDifficulty call; the private rules read it, so they must not run
        /// before it is set.
        /// </summary>
        private OrderedDictionary dayWiseMap;

        public static SCDailyCalendarUtilManager Instance
        {
            get { return instance; }
        }

        public SCDailyCalendarUtilManager()
        {
            /**
             * initialize the factor depicting at how much rate
             * the user is putting incredibly easy goals
             * calculation: 
             * No. of Easy goals/ Total Number of goals
             */ 
            mEasyGoalFactor = 0.4f;
            
        }


        ~SCDailyCalendarUtilManager()
        {
            
        }
        
        /**
         * allows to set the factor for user putting easy goals
         */
        public void SetEasyGoalFactor(float factor)
        {
            // Takes the value unchecked; with a factor of 1 or more the easy count can never
            // exceed the threshold, so the streak rule returns only 1 or 2 once two or more days
            // exist.
            mEasyGoalFactor = factor;
        }

        /**
         * will calculate difficulty based on each days goal for the current Calendar.
         * Limiting a situation when all the goals of the Calendar are easy/Impossible.
         */ 
        public int GetNextGoalDifficulty(OrderedDictionary map)
        {
            dayWiseMap = map;

            int generate = 0;

            int easyPercentage = SCDailyCalendarEventManager.Instance.GetEasyPercentage();

            // Always computed and drawing from Random, but its result is replaced when an easy
            // percentage is set.
            generate = GetDifficultyForDailyGoal();

            if(easyPercentage > 0)
            {
                int eventDays = SCDailyCalendarEventConfigManager.Instance.GetNumberOfDaysOfEvent(SCDailyCalendarEventConfigManager.Instance.GetCurrentCalendarEventId());
                
                generate = GetDifficultyForDay(easyPercentage, eventDays);
            }

            return generate;
        }


        private int GetDifficultyForDailyGoal()
        {

            int easyGoal = 0;
            int hardGoal = 0;

            int generate = 1;

            // With fewer than two days any value from 1 to 4 is drawn; Random.Range with ints
            // excludes the upper bound, so Range(4,5) is 4, Range(1,3) is 1 or 2, and Range(1,5)
            // is 1 to 4.
            if(dayWiseMap.Count >= 2)
            {

                bool _lastFirst = false;
                bool _lastSecond = false;
                
                // Values above 3 count as hard and 1 to 3 as easy. _lastFirst marks one hard value
                // and _lastSecond a second consecutive one; an easy value clears both, so
                // _lastSecond ends true only when the last two counted values were hard.
                foreach(System.Collections.DictionaryEntry _item in dayWiseMap)           
                {
                    int each = (int)_item.Value;
                    
                    if(each > 0)
                    {       
                        if(each > 3)
                        {
                            hardGoal++;

                            if(_lastFirst == false)
                            {   
                                _lastFirst = true;
                            }
                            else if(_lastSecond == false)
                            {
                                _lastSecond = true;
                            }
                        }
                        else
                        {
                            easyGoal++;
                            
                            if(_lastSecond == true || _lastFirst == true)
                            {
                                _lastFirst = false;
                                _lastSecond = false;
                            }
                        }
                    }
                }
                                
                // The threshold counts every entry, skipped ones included. Example with factor 0.4
                // and values 1, 2, 5, 0, 1: threshold (int)(5 times 0.4) = 2, easy count 3, last
                // counted value easy, so the result is 4.
                if(easyGoal > (int)((float)dayWiseMap.Count * mEasyGoalFactor))
                {
                    
                    if(_lastSecond == false)
                    {   
                        generate = UnityEngine.Random.Range(4, 5);
                    }
                    else
                    {
                        // After two hard values in a row an easy value is given, even when easy
                        // goals are plentiful.
                        generate = UnityEngine.Random.Range(1, 3);
                    }
                }
                else
                {
                    generate = UnityEngine.Random.Range(1, 3);
                }
            }
            else
            {   
               
                generate = UnityEngine.Random.Range(1, 5);
            }
            
            
            return generate;
        }
        
        private int GetDifficultyForDay(int inEasyPerc, int inTotalEventDays)
        {
            int easyGoal = 0;
            int hardGoal = 0;

            // Example: 30 percent of a 7-day event gives floor(2.1) = 2 easy days allowed, leaving
            // 5 for hard days.
            int easyGoalAllowed = (int)System.Math.Floor((double)((float)inEasyPerc / 100f * inTotalEventDays));

            int generate = 1;

            int next = 1;
            
            // With fewer than two days the result stays 1.
            if(dayWiseMap.Count >= 2)
            {
                foreach(System.Collections.DictionaryEntry _item in dayWiseMap)
                {                        
                    
                    int each = (int)_item.Value;
                    
                    if(each > 0)
                    {                        
                        // Here 3 counts as hard, whereas GetDifficultyForDailyGoal counts 3 as
                        // easy.
                        if(each < 3)
                        {
                            easyGoal++;
                        }
                        else
                        {
                            hardGoal++;
                        }                     
                    }                        
                }
                
                // A draw of 1 or 2 is kept only while the easy quota is not used up, else 3 or 4
                // is drawn; a draw of 3 or 4 is kept only while there are fewer hard days than
                // days minus the quota, else the result is 1.
                next = UnityEngine.Random.Range(1, 5);
                
                if(next < 3)       
                {
                    if(easyGoal < easyGoalAllowed)
                    {
                        generate = next;
                    }
                    else
                    {
                        generate = UnityEngine.Random.Range(3, 5);
                    }
                }
                else
                {
                    if(hardGoal < (inTotalEventDays - easyGoalAllowed))
                    {
                        generate = next;
                    }
                    else
                    {
                        generate = UnityEngine.Random.Range(1, 2);
                    }
                }
            }
            
            return generate;
        }
        
        
    }
    
}
