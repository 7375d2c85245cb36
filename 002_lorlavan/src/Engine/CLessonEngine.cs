using System;
using System.Collections.Generic;
using System.Windows.Controls;
using lorlavan.src.Controls;
using lorlavan.src.Engine;

namespace lorlavan.src
{
    /// <summary>
    /// Makes for an exercise type its lesson description and the view that runs it.
    /// </summary>
    public class CLessonEngine
    {
        private static readonly CLessonEngine mInstance = new CLessonEngine();
        private Dictionary<int, Func<string, CInfoPanel, UserControl>> mModels = new Dictionary<int, Func<string, CInfoPanel, UserControl>>();

        public static CLessonEngine Instance
        {
            get { return mInstance; }
        }

        /// <summary>
        /// Registers the lesson types; descriptions and views are only made when a lesson comes.
        /// </summary>
        public void LoadModels()
        {
            Func<CLessonDescription, UserControl> view8 = d => new CViewLesson8(d), view11 = d => new CViewLesson11(d);
            Add(1, (c, p, t) => new CLessonDescription1(c, p, t), d => new CViewLesson1(d));
            Add(2, (c, p, t) => new CLessonDescription2(c, p, t), view8);
            Add(3, (c, p, t) => new CLessonDescription3(c, p, t), view11);
            Add(4, (c, p, t) => new CLessonDescription4(c, p, t), view8);
            Add(8, (c, p, t) => new CLessonDescription8(c, p, t), view8);
            Add(13, (c, p, t) => new CLessonDescription13(c, p, t), view11);
            Add(41, (c, p, t) => new CLessonDescription41(c, p, t), view8);
            Add(60, (c, p, t) => new CLessonDescription60(c, p, t), view8);
            Add(68, (c, p, t) => new CLessonDescription68(c, p, t), view8);
            Add(95, (c, p, t) => new CLessonDescription95(c, p, t), view8);
        }

        private void Add(int type, Func<string, CInfoPanel, int, CLessonDescription> description, Func<CLessonDescription, UserControl> view)
        {
            mModels[type] = (content, infoPanel) => view(description(content, infoPanel, type));
        }

        /// <summary>
        /// The view of a lesson of the type, the empty view for an unknown type. The info panel
        /// stays disabled while the lesson runs.
        /// </summary>
        public UserControl CreateView(int type, string content, CInfoPanel infoPanel)
        {
            Func<string, CInfoPanel, UserControl> model;
            if (!mModels.TryGetValue(type, out model))
                return new CViewLesson();
            infoPanel.IsEnabled = false;
            return model(content, infoPanel);
        }
    }
}
