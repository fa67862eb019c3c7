/*
 * Reads a category XML document from a TextReader and can validate it against a schema during
 * reading. XmlSerializer deserializes it into the schema Categories type, which is then turned
 * into the Categories object tree. Load is the single entry point and reports the failures it
 * catches by returning null. Those failures are a read or deserialization exception, a validation
 * event, or an exception while building the tree. Validation problems arrive through
 * OnValidationEvent, which only sets a flag that Load checks once reading is done.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using C = Connectivity.Content.SchemaObjects.Categories;

namespace Connectivity.Library.Common.ContentCenter.Objects
{
    public class CategoriesLoader
    {
         /// <summary>
         /// Without a path resolver, category icons are not loaded, because LoadFromSchemaCategory
         /// requires one.
         /// </summary>
         public CategoriesLoader(TextReader inputReader, bool validate)
            : this(inputReader, validate, null)
        {
        }

        public CategoriesLoader(TextReader inputReader, 
                                bool       validate,
                                IPathResolver   iconPathResolver )
        {
            m_inputReader     = inputReader;
            m_validateInput   = validate;
            m_iconPathResolver     = iconPathResolver;
        }

        public Categories Load(out string domainName, out bool isHidden)
        {
            // These defaults are what the caller receives when reading or validation fails.
            domainName = string.Empty;
            isHidden   = false;

            XmlTextReader textReader = new XmlTextReader(m_inputReader);
            // A null resolver stops the reader from fetching external resources such as DTDs or
            // external entities referenced by the document.
            textReader.XmlResolver = null;
            XmlReader xmlReader = textReader;
            C.Categories schemaCats = null;
            // Reset on each call so that a failure from an earlier Load does not affect this one.
            m_validationFailed = false;

            try 
            {
                XmlSerializer schemaSerializer = new XmlSerializer( typeof(C.Categories) );
                XmlReaderSettings readerSettings = null;

                if (m_validateInput)
                {
                    readerSettings = new XmlReaderSettings();
                    readerSettings.ValidationType = ValidationType.Schema;
                    // With a handler attached, schema validation problems go to the handler
                    // instead of being thrown, so reading continues and the flag decides the
                    // outcome.
                    readerSettings.ValidationEventHandler += 
                        new ValidationEventHandler(OnValidationEvent);

                    // Wraps the plain text reader so that validation happens while the serializer
                    // pulls nodes from it.
                    xmlReader = XmlReader.Create( xmlReader, readerSettings );
                }

                schemaCats = schemaSerializer.Deserialize(xmlReader) as C.Categories;
            } 
            catch (System.Exception)
            {
                // Any exception here yields null; the finally block still closes the reader.
                return null;
            }
            finally
            {
                // Closes the outermost reader, which is the validating wrapper when validation is
                // on.
                if (xmlReader != null)
                    xmlReader.Close();
            }

            // Checked only after reading, because validation events are raised while the
            // serializer consumes the document.
            if (m_validationFailed)
                return null;

            // These are set before the tree is built, so if construction fails below, the caller
            // gets these values together with a null result.
            domainName = schemaCats.DomainName;
            isHidden   = schemaCats.IsHidden;

            try 
            {
                // A null parent makes the loaded categories top-level nodes.
                return new Categories(schemaCats, null, m_iconPathResolver);
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        private void OnValidationEvent( Object sender, 
                                        ValidationEventArgs args )
        {
            // Every event marks the load as failed, because args.Severity is not checked, so
            // warnings count the same as errors.
            m_validationFailed = true;
        }

        private TextReader      m_inputReader;
        private bool            m_validateInput;
        private IPathResolver        m_iconPathResolver;

        private bool            m_validationFailed    = false;
    }
}
