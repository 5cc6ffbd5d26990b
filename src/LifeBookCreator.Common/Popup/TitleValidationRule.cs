using LifeBookCreator.Common.Properties;
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace LifeBookCreator.Common.Popup
{
    internal class TitleValidationRule : ValidationRule
    {
        /// <summary>
        /// Accepts a title only when it is non-blank, holds no character that is invalid in a file
        /// name, and no folder of that name exists in the projects folder (MyLifeBooks/LifeBookCreatorProjects).
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string appFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "MyLifeBooks", "LifeBookCreatorProjects");
            if (string.IsNullOrWhiteSpace((value ?? string.Empty).ToString()))
                return new ValidationResult(false, Strings.EmptyTitle);

            if (value != null && value.ToString().IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return new ValidationResult(false, Strings.InvalidFolderName);

            // value is non-null here because the blank check already returned for null.
            if (Directory.Exists(Path.Combine(appFolder, value.ToString())))
                return new ValidationResult(false, Strings.TitleExists);

            return ValidationResult.ValidResult;
        }
    }
}
