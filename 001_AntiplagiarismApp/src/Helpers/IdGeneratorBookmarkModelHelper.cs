using System;
using System.Collections.Generic;
using System.Linq;
using AntiplagiarismApp.Abstracts;

namespace AntiplagiarismApp.Helpers
{
    //Отвечет за присвоения id для bookmarkModel
    public class IdGeneratorBookmarkModelHelper: IIdGeneratorBookmarkModelHelper
    {
        private readonly char _splitSign = '?';    //Разделитель для path и индекса
        
        public string GenerateId(string path)
        {
            // The id is the path, '?', then a fresh GUID, so ids for the same path differ. GetPath
            // can split on '?' because Windows paths cannot contain it.
            return path + _splitSign + Guid.NewGuid().ToString();
        }

        public string GetPath(string id)
        {
            var indexSignSplit = 0;
            return id.Split(_splitSign)[indexSignSplit];
        }

        public string SetId(IEnumerable<string> ids, string selectedFilePath)
        {
            // The counter is how many existing ids share this path. With two "a.txt" tabs, the
            // result is "a.txt?2", or the next free number when a closed tab left a gap.
            var counter = ids.Count(elem => GetPath(elem) == selectedFilePath);
            while (ids.Contains($"{selectedFilePath}?{counter}"))
            {
                counter++;
            }
            return $"{selectedFilePath}?{counter}";
        }
    }
}
