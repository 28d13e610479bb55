/*
 * Encodes one image or a series of images to a stream or file through an encoder chosen by MIME
 * type or file name extension. Construction or setMimeType looks up a JimiEncoderFactory in
 * JimiControl and passes it to initJimiWriter, which applies licensing checks, creates the encoder
 * and attaches any saved progress listener. A source is then set with one of the setSource
 * overloads, and options are adjusted through setOptions or the obsolete property methods.
 * putImage applies the current options to the source and then encodes it.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System;

using com.sun.jimi.core.options;
using com.sun.jimi.core.util;

using java.awt;
using java.awt.image;

using java.io;
using java.lang;
using java.util;

namespace com.sun.jimi.core
{
	public class JimiWriter
	{
		[JavaFlags(4)]
		public JimiEncoder encoder;

		[JavaFlags(4)]
		public JimiImage sourceImage;

		[JavaFlags(4)]
		public JimiImageEnumeration sourceImageEnumeration;

		[JavaFlags(4)]
		public FormatOptionSet options;

		/// <summary>
		/// Set only by setOptions; setSource(JimiImage) applies it to each new image when present.
		/// </summary>
		[JavaFlags(4)]
		public FormatOptionSet overrideOptions;

		/// <summary>
		/// Kept so that an encoder created later still receives the listener.
		/// </summary>
		[JavaFlags(4)]
		public ProgressListener listener;

		[JavaFlags(4)]
		public JimiWriter()
		{
			// Gives the writer a default option set, so the property methods have something to
			// query before setOptions is called.
			options = new BasicFormatOptionSet();
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		[JavaFlags(4)]
		public JimiWriter(OutputStream output, string mimeType)
		{
			options = new BasicFormatOptionSet();
			// An unknown MIME type makes JimiControl return null, which is reported here as a
			// JimiException.
			JimiEncoderFactory encoderByType = JimiControl.getEncoderByType(mimeType);
			if (encoderByType == null)
			{
				JimiException ex = new JimiException("Cannot find encoder for type: " + mimeType);
				throw ex;
			}
			initJimiWriter(encoderByType);
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		[JavaFlags(4)]
		public JimiWriter(string fileName)
		{
			options = new BasicFormatOptionSet();
			// The encoder is chosen from the file name's extension; no file is opened until
			// putImage(string) runs.
			JimiEncoderFactory encoderByFileExtension = JimiControl.getEncoderByFileExtension(fileName);
			if (encoderByFileExtension == null)
			{
				JimiException ex = new JimiException("Cannot find encoder for " + fileName);
				throw ex;
			}
			initJimiWriter(encoderByFileExtension);
		}

		[JavaFlags(4)]
		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		public JimiWriter(string fileName, string mimeType)
		{
			options = new BasicFormatOptionSet();
			JimiEncoderFactory encoderByType = JimiControl.getEncoderByType(mimeType);
			if (encoderByType == null)
			{
				JimiException ex = new JimiException("Cannot find encoder for type: " + mimeType);
				throw ex;
			}
			initJimiWriter(encoderByType);
		}

		[Obsolete(null, false)]
		public virtual void clearProperties()
		{
			// Replaces the option set with a fresh default one; overrideOptions is left as it was,
			// so a later setSource(JimiImage) still applies it.
			options = new BasicFormatOptionSet();
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/InvalidOptionException;")]
		[Obsolete(null, false)]
		public virtual object getPossibleValuesForProperty(string name)
		{
			try
			{
				// getOption throws OptionException for an unknown name, which is rethrown as
				// InvalidOptionException with the same message.
				return options.getOption(name).getPossibleValues();
			}
			catch (OptionException ex)
			{
				InvalidOptionException ex2 = new InvalidOptionException(((java.lang.Throwable)ex).getMessage());
				throw ex2;
			}
		}

		[Obsolete(null, false)]
		public virtual object getProperty(string name)
		{
			try
			{
				// Unlike the other property getters, an unknown name yields null rather than an
				// exception.
				return options.getOption(name).getValue();
			}
			catch (OptionException)
			{
				return null;
			}
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/InvalidOptionException;")]
		[Obsolete(null, false)]
		public virtual string getPropertyDescription(string name)
		{
			try
			{
				return options.getOption(name).getDescription();
			}
			catch (OptionException ex)
			{
				InvalidOptionException ex2 = new InvalidOptionException(((java.lang.Throwable)ex).getMessage());
				throw ex2;
			}
		}

		[Obsolete(null, false)]
		public virtual Enumeration getPropertyNames()
		{
			// Names are listed in the order of the option set's array.
			FormatOption[] options = this.options.getOptions();
			return new FormatOptionEnumeration(options);
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		[JavaFlags(4)]
		public virtual void initJimiWriter(JimiEncoderFactory encoderFactory)
		{
			JimiException ex;
			// Jimi.crippled rejects every encoder, while Jimi.limited rejects only factories that
			// do not implement FreeFormat.
			if (Jimi.crippled)
			{
				ex = new JimiException("Keyless operations does not permit saving.");
				throw ex;
			}
			if (Jimi.limited && !(encoderFactory is FreeFormat))
			{
				ex = new JimiException("This format requires a JIMI Pro license.");
				throw ex;
			}
			// Each call replaces any previous encoder, so setMimeType switches the output format
			// of an existing writer.
			encoder = encoderFactory.createEncoder();
			// Attaches a listener that was registered before any encoder existed.
			if (listener != null)
			{
				encoder.setProgressListener(listener);
			}
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		public virtual void putImage(OutputStream output)
		{
			if (sourceImage != null)
			{
				// Options are pushed onto the source right before encoding, so option changes made
				// after setSource still take effect.
				sourceImage.setOptions(options);
				// A single image is wrapped in a one-element enumeration, so the encoder receives
				// the same interface in both cases.
				encoder.encodeImages(new JimiImageEnumeration(sourceImage), output);
			}
			else if (sourceImageEnumeration != null)
			{
				sourceImageEnumeration.setOptions(options);
				encoder.encodeImages(sourceImageEnumeration, output);
			}
			else
			{
				JimiException ex = new JimiException("No source image set.");
				throw ex;
			}
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		public virtual void putImage(string fileName)
		{
			try
			{
				// Output goes through a buffered file stream that is closed after encoding.
				BufferedOutputStream bufferedOutputStream = new BufferedOutputStream((OutputStream)new FileOutputStream(fileName));
				putImage((OutputStream)bufferedOutputStream);
				((OutputStream)bufferedOutputStream).close();
			}
			catch (IOException)
			{
				// Any IOException is reported as a JimiException without a message.
				JimiException ex = new JimiException();
				throw ex;
			}
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		[JavaFlags(4)]
		public virtual void setMimeType(string mimeType)
		{
			JimiEncoderFactory encoderByType = JimiControl.getEncoderByType(mimeType);
			if (encoderByType == null)
			{
				JimiException ex = new JimiException("Cannot find encoder for type: " + mimeType);
				throw ex;
			}
			initJimiWriter(encoderByType);
		}

		public virtual void setOptions(FormatOptionSet optionSet)
		{
			// The same set becomes both the current options and the override applied to later
			// single-image sources.
			options = optionSet;
			overrideOptions = optionSet;
		}

		public virtual void setProgressListener(ProgressListener progressListener)
		{
			// Saved even when no encoder exists yet, so initJimiWriter can attach it later.
			listener = progressListener;
			if (encoder != null)
			{
				encoder.setProgressListener(progressListener);
			}
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/InvalidOptionException;")]
		[Obsolete(null, false)]
		public virtual void setProperty(string name, object value)
		{
			try
			{
				options.getOption(name).setValue(value);
			}
			catch (OptionException ex)
			{
				InvalidOptionException ex2 = new InvalidOptionException(((java.lang.Throwable)ex).getMessage());
				throw ex2;
			}
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		public virtual void setSource(JimiImage image)
		{
			// The image is first converted to a raster image; the override options are then
			// applied through the MutableJimiImage interface, which the converted image must
			// implement for the cast to succeed.
			sourceImage = JimiUtil.asJimiRasterImage(image);
			if (overrideOptions != null)
			{
				((MutableJimiImage)(object)sourceImage).setOptions(overrideOptions);
			}
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		public virtual void setSource(Image image)
		{
			// Rebuilds the image as a raster image from its pixel source.
			setSource(image.getSource());
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		public virtual void setSource(ImageProducer producer)
		{
			// A failure to build the raster image is passed on to the caller, and the previous
			// source stays in effect.
			try
			{
				sourceImage = Jimi.createRasterImage(producer);
			}
			catch (JimiException)
			{
				throw;
			}
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		public virtual void setSource(JimiImage[] images)
		{
			// Series sources replace only sourceImageEnumeration; an earlier single-image source
			// still takes precedence in putImage.
			sourceImageEnumeration = new JimiImageEnumeration(images);
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		public virtual void setSource(Image[] images)
		{
			sourceImageEnumeration = new JimiImageEnumeration(images);
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		public virtual void setSource(ImageProducer[] producers)
		{
			sourceImageEnumeration = new JimiImageEnumeration(producers);
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		public virtual void setSource(object[] sources)
		{
			// Dispatches on the array's runtime type, testing JimiImage first; an array of any
			// other element type is rejected.
			if (sources is JimiImage[])
			{
				setSource((JimiImage[])sources);
			}
			else if (sources is ImageProducer[])
			{
				setSource((ImageProducer[])sources);
			}
			else if (sources is Image[])
			{
				setSource((Image[])sources);
			}
			else
			{
				JimiException ex = new JimiException("Invalid source.");
				throw ex;
			}
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(32772)]
		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(32768)]
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
