/*
 * Keeps the game's day, action points, work state and weather, and announces every change on one
 * static event shared by all instances. Each property setter stores the value and sends its name
 * and new value as a MessageValues; views such as WorkPanel subscribe to these messages. The
 * constructor writes the fields directly and sends nothing. The proxy subclass adds arithmetic and
 * accessor helpers that all go through these setters.
 */
using Global;
using Global.GameEnum;

namespace Model
{
    public class GameSystemData
    {
        private int _ActionPoint;
        private int _Day;
        private WorkState _WorkState;
        private Weather _Weahter;
        /// <summary>
        /// Because the event is static, a subscriber stays attached until it removes itself,
        /// whichever instance raises the event.
        /// </summary>
        public static event StaticAndConstData.del_GameSystemData event_SystemData;
        public GameSystemData(int actionPoint, int day, WorkState workstate, Weather weather)
        {
            _ActionPoint = actionPoint;
            _Day = day;
            _WorkState = workstate;
            _Weahter = weather;
        }
        public int ActionPoint
        {
            get { return _ActionPoint; }
            set
            {
                _ActionPoint = value;
                AddInEvent("ActionPoint", ActionPoint);
            }
        }
        public int Day
        {
            get { return _Day; }
            set
            {
                _Day = value;
                AddInEvent("Day", Day);
            }
        }
        public WorkState WorkState
        {
            get { return _WorkState; }
            set
            {
                _WorkState = value;
                AddInEvent("WorkState", WorkState);
            }
        }
        public Weather DayWeather
        {
            get { return _Weahter; }
            set
            {
                _Weahter = value;
                // The message name is Weather, not the property name DayWeather, so subscribers
                // must match on Weather.
                AddInEvent("Weather", DayWeather);
            }
        }
        private void AddInEvent(string MessageName, object data)
        {
            if (event_SystemData != null)
            {
                event_SystemData(new StaticAndConstData.MessageValues(MessageName, data));
            }
        }
    }
    public class GameSystemDataProxy : GameSystemData
    {
        public GameSystemDataProxy(int actionPoint, int day, WorkState workstate, Weather weather)
        : base(actionPoint, day, workstate, weather) { }

        public void ActionPointAdd(int value)
        {
            ActionPoint += value;
        }

        public bool ActionPointMinus(int value)
        {
            // Refuses to go below zero: with 3 points and a cost of 5, it returns false and
            // changes nothing.
            if (ActionPoint - value < 0)
            {
                return false;
            }
            ActionPoint -= value;
            return true;
        }

        public int GetActionPoint()
        {
            return ActionPoint;
        }

        public void DayAdd(int value = 1)
        {
            Day += value;
        }

        public int GetDay()
        {
            return Day;
        }

        public void SetWeather(Weather weather)
        {
            DayWeather = weather;
        }

        public Weather GetWeather()
        {
            return DayWeather;
        }

        public WorkState GetWorkState()
        {
            return WorkState;
        }

        public void SetWorkState(WorkState state)
        {
            WorkState = state;
        }

        public void DisPlayAllOriginalValues()
        {
            // Assigning each property to itself runs its setter, so subscribers receive all four
            // current values, for example to fill a freshly opened view.
            ActionPoint = ActionPoint;
            Day = Day;
            DayWeather = DayWeather;
            WorkState = WorkState;
        }

    }
}
